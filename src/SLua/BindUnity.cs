/*
 * Gathers the static reg methods of a fixed set of UnityEngine bindings (classes, structs, enums
 * and nested types) into one ordered array of Action<IntPtr> delegates. The class has no state,
 * and its empty constructor does nothing. Callers get the list only through GetBindList and run
 * each entry with an IntPtr.
 */
using System;


namespace SLua
{
	[LuaBinder(0)]
	public class BindUnity
	{
		public BindUnity()
		{
		}

		/// <summary>
		/// Each reg method group is converted to an Action&lt;IntPtr&gt; delegate and stored in the
		/// order written. Base types come before types derived from them, such as Object, then
		/// Texture, then Texture2D, or Component, then Behaviour, then Camera.
		/// </summary>
		public static Action<IntPtr>[] GetBindList()
		{
			Action<IntPtr>[] list= {
			Lua_UnityEngine_RuntimePlatform.reg,
			Lua_UnityEngine_ImageEffectAllowedInSceneView.reg,
			Lua_UnityEngine_Object.reg,
			Lua_UnityEngine_Texture.reg,
			Lua_UnityEngine_Texture2D.reg,
			Lua_UnityEngine_Texture3D.reg,
			Lua_UnityEngine_Texture2DArray.reg,
			Lua_UnityEngine_Vector2.reg,
			Lua_UnityEngine_Vector3.reg,
			Lua_UnityEngine_Color32.reg,
			Lua_UnityEngine_Quaternion.reg,
			Lua_UnityEngine_Rect.reg,
			Lua_UnityEngine_Matrix4x4.reg,
			Lua_UnityEngine_Bounds.reg,
			Lua_UnityEngine_Vector4.reg,
			Lua_UnityEngine_Mathf.reg,
			Lua_UnityEngine_Resources.reg,
			Lua_UnityEngine_TextAsset.reg,
			Lua_UnityEngine_Shader.reg,
			Lua_UnityEngine_Material.reg,
			Lua_UnityEngine_WWW.reg,
			Lua_UnityEngine_Application.reg,
			Lua_UnityEngine_Component.reg,
			Lua_UnityEngine_Behaviour.reg,
			Lua_UnityEngine_Camera.reg,
			Lua_UnityEngine_Camera_StereoscopicEye.reg,
			Lua_UnityEngine_Debug.reg,
			Lua_UnityEngine_MonoBehaviour.reg,
			Lua_UnityEngine_GameObject.reg,
			Lua_UnityEngine_Diagnostics_PlayerConnection.reg,
			Lua_UnityEngine_Transform.reg,
			Lua_UnityEngine_Time.reg,
			Lua_UnityEngine_Random.reg,
			Lua_UnityEngine_Random_State.reg,
			Lua_UnityEngine_PlayerPrefs.reg,
			Lua_UnityEngine_SceneManagement_LoadSceneMode.reg,
			Lua_UnityEngine_SceneManagement_SceneManager.reg,
			Lua_UnityEngine_SceneManagement_Scene.reg,
			Lua_UnityEngine_UVChannelFlags.reg,
			Lua_UnityEngine_Collision.reg,
			Lua_UnityEngine_Collider.reg,
			Lua_UnityEngine_BoxCollider.reg,
			Lua_UnityEngine_Collider2D.reg,
			Lua_UnityEngine_BoxCollider2D.reg,
			Lua_UnityEngine_AnimationEvent.reg,
			Lua_UnityEngine_AnimationClip.reg,
			Lua_UnityEngine_Animation.reg,
			Lua_UnityEngine_AnimationState.reg,
			Lua_UnityEngine_Font.reg,
			Lua_UnityEngine_Event.reg,
			Lua_UnityEngine_Color.reg,
			Lua_UnityEngine_StereoTargetEyeMask.reg,
			Lua_UnityEngine_TextureFormat.reg,
			};
			// A new array is built on every call, so changing the returned array does not affect
			// later calls.
			return list;
		}
	}
}
