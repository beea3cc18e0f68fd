using RogueLib;
using RogueLib.ENEMY;
using RogueLib.MAP.Generator;
using RogueLib.Extensions;
using RogueLib.Algorithm.AStar;


/// @ingroup Rougelib
namespace RogueLib
{
/// <summary>
/// Map queries used by a scope. The Step methods return predicates for squares a thrown object or a
/// flyer may pass, and the FloorIs methods test the floor type at one point. GetPathFinder returns
/// a copy, so changes made to it do not touch the finder this interface wraps.
/// </summary>
public interface IScopePathFinder
{
    /// ----------------------
    #region メソッド

    /// <summary>
    /// 投げられるマス
    /// </summary>
    /// <returns></returns>
    PathFinder.Stepable StepThrowableNow();

    /// <summary>
    /// 投げられるマス
    /// </summary>
    /// <returns></returns>
    PathFinder.Stepable StepThrowable();

    /// <summary>
    /// 飛べるマス
    /// </summary>
    /// <returns></returns>
    PathFinder.Stepable StepFlyable();

    /// <summary>
    /// 廊下マスか？
    /// </summary>
    /// <returns></returns>
    bool FloorIsAisle(PathFinder.P p);

    /// <summary>
    /// 飛べるマスか
    /// </summary>
    /// <returns></returns>
    bool FloorIsFlyable(PathFinder.P p);

    /// <summary>
    /// どこでもマスか
    /// </summary>
    /// <returns></returns>
    bool FloorIsAnywhere(PathFinder.P p);

    /// <summary>
    /// 部屋マスか
    /// </summary>
    /// <returns></returns>
    bool FloorIsRoom(PathFinder.P p);

    /// <summary>
    /// pathfinderの複製を返す
    /// </summary>
    /// <returns></returns>
    PathFinder GetPathFinder();

    #endregion
}
}
