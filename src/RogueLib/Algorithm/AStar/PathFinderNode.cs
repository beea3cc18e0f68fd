/// @ingroup Rougelib
namespace RogueLib.Algorithm.AStar
{
  /// <summary>
  /// A*の経路データ
  /// </summary>
  public struct PathFinderNode
  {
    // 座標
    public int X;
    public int Y;
    // 地形　
    public int C;
    // 開始ノードからの移動コスト
    public float S;
    // ゴールまでの残りの移動コスト
    public float H;

    // どこから来たのか
    public int PX;
    /// <summary>
    /// PX and PY hold the coordinates of the node this one was reached from. Following them back
    /// from the goal rebuilds the path.
    /// </summary>
    public int PY;
  }  
}
