/*
 * Declares localization contracts for looking up a parameter's value by name and for loading an
 * asset of a given type from a bundle path, plus enums used with them.
 */
using System;
using UnityEngine;
namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{ 
		string GetParameterValue (string Param) ;
	}
	public interface IResourceManager_Bundles 
	{
		UnityEngine.Object LoadFromBundle(string path, Type assetType);
	}
	#region Enums
	#pragma warning disable 0027
	public enum TranslationFlag : byte {
		Normal = 1,
		AutoTranslated = 2
	}
#pragma warning restore 0027
	
	public enum eSpreadsheetUpdateMode
	{
		None,
		Replace,
		Merge,		
		AddNewTerms
	}
	
	public enum ePluralType
	{
		Zero = 0,
		One,
		Two,
		Few,
		Many,
		Plural
	};
	#endregion
	
	#region Other Enums
	/// <summary>
	/// Values are distinct powers of two, so they can be OR-ed into one mask.
	/// </summary>
	public enum eLanguageDataFlags
	{
		DISABLED		= 1,
		KEEP_LOADED		= 2,
		NOT_LOADED		= 4
	};
	#endregion
}
