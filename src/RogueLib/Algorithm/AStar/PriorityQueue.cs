/*
 * Keeps a binary min-heap in a flat list, where the children of index p sit at 2p+1 and 2p+2 and
 * the parent at (p-1)/2, so the element the comparer ranks lowest is always at index 0. Push sifts
 * a new element up, Pop moves the last element to the root and sifts it down, and Update repairs
 * one slot after its value changes. ComparePFNode supplies the order for PathFinderNode by its S
 * value.
 */
using System;
using System.Collections.Generic;

namespace RogueLib.Algorithm.AStar
{
    /// <summary>
    /// 優先順位付きキュー
    /// 二分ヒープを使用
    /// </summary>
    internal class PriorityQueue<T>
    {
        List<T> InnerList = new List<T>();
        IComparer<T> mComparer;

        public PriorityQueue()
        {
            mComparer = Comparer<T>.Default;
        }

        public PriorityQueue( IComparer<T> comparer )
        {
            mComparer = comparer;
        }

        public PriorityQueue( IComparer<T> comparer, int capacity )
        {
            this.mComparer = comparer;
            this.InnerList.Capacity = capacity;
        }

        /// <summary>
        /// [i]アクセサ
        /// priorityqueue[index]でheap内のインデックス指定で要素を取り出し可能
        /// </summary>
        public T this[int index]
        {
            get { return this.InnerList[index]; }
            set
            {
                this.InnerList[index] = value;
                this.Update( index );
            }
        }

        /// <summary>
        /// キュー内の要素数
        /// </summary>
        public int Count
        {
            get { return this.InnerList.Count; }
        }
        /// <summary>
        /// キューの初期化
        /// </summary>
        public void Clear()
        {
            this.InnerList.Clear();
        }
        /// <summary>
        /// キューに要素を追加
        /// </summary>
        public int Push( T item )
        {
            // p starts at the slot the new item will occupy; p2 is declared here and reused as the
            // parent index.
            int p = this.InnerList.Count, p2;
            this.InnerList.Add( item );
            // Sifts up while the item ranks strictly lower than its parent, so equal items stay
            // below earlier ones. Example: heap [1,3,5] plus 2 starts at index 3, swaps with
            // parent index 1 (value 3), then stops under the 1 at index 0, and Push returns 1.
            do
            {
                if ( p == 0 )
                {
                    break;
                }
                p2 = ( p - 1 ) / 2;
                if ( this.mComparer.Compare( this.InnerList[p], this.InnerList[p2] ) < 0 )
                {
                    T t = this.InnerList[p];
                    this.InnerList[p] = this.InnerList[p2];
                    this.InnerList[p2] = t;
                    p = p2;
                }
                else
                {
                    break;
                }
            } while ( true );
            return p;
        }
        /// <summary>
        /// キューの先頭から要素を1つ取り出す
        /// </summary>
        public T Pop()
        {
            // Precondition: Count must be above zero, since the read of index 0 throws on an empty
            // list.
            int p = 0, p1, p2, pn;
            T item = this.InnerList[0];

            // Moving the last element into the root before removing it keeps the list contiguous;
            // with one element the root is overwritten by itself and then removed.
            this.InnerList[0] = this.InnerList[this.InnerList.Count - 1];
            this.InnerList.RemoveAt( this.InnerList.Count - 1 );

            do
            {
                pn = p;
                p1 = 2 * p + 1;
                p2 = 2 * p + 2;
                // The two checks pick the smaller child: after the first, p may already point at
                // the left child, so the second compares the right child against that child rather
                // than the parent.
                if ( this.InnerList.Count > p1 && this.mComparer.Compare( this.InnerList[p], this.InnerList[p1] ) > 0 )
                {
                    p = p1;
                }
                if ( this.InnerList.Count > p2 && this.mComparer.Compare( this.InnerList[p], this.InnerList[p2] ) > 0 )
                {
                    p = p2;
                }
                if ( p == pn )
                {
                    break;
                }

                T t = this.InnerList[p];
                this.InnerList[p] = this.InnerList[pn];
                this.InnerList[pn] = t;
            } while ( true );

            return item;
        }
        /// <summary>
        /// [i] を更新
        /// </summary>
        public void Update( int i )
        {
            // Tries sifting up first; if the element moved (p < i) the heap is already valid below
            // it, otherwise it sifts down from its original slot.
            int p = i, pn;
            int p1, p2;
            do
            {
                if ( p == 0 )
                    break;

                p2 = ( p - 1 ) / 2;

                if ( this.mComparer.Compare( this.InnerList[p], this.InnerList[p2] ) < 0 )
                {
                    T t = this.InnerList[p];
                    this.InnerList[p] = this.InnerList[p2];
                    this.InnerList[p2] = t;
                    p = p2;
                }
                else
                    break;
            } while ( true );

            if ( p < i )
                return;

            do
            {
                pn = p;
                p1 = 2 * p + 1;
                p2 = 2 * p + 2;
                if ( this.InnerList.Count > p1 && this.mComparer.Compare( this.InnerList[p], this.InnerList[p1] ) > 0 )
                    p = p1;
                if ( this.InnerList.Count > p2 && this.mComparer.Compare( this.InnerList[p], this.InnerList[p2] ) > 0 )
                    p = p2;
                if ( p == pn )
                    break;

                T t = this.InnerList[p];
                this.InnerList[p] = this.InnerList[pn];
                this.InnerList[pn] = t;

            } while ( true );
        }

        /// <summary>
        /// Unlike Pop, returns default(T) instead of throwing when the queue is empty.
        /// </summary>
        public T Peek()
        {
            if ( this.InnerList.Count > 0 )
                return this.InnerList[0];
            return default( T );
        }
    }

        /// <summary>
        /// 優先順位付けキュー用比較関数
        /// </summary>
        class ComparePFNode : IComparer<PathFinderNode>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComparePFNode()
        {
        }

        /// <summary>
        /// a, b を比較する
        /// a > bなら(+)1
        /// a < bなら(-)1
        /// a = bなら0
        /// </summary>
        public int Compare( PathFinderNode a, PathFinderNode b )
        {
            // Orders nodes ascending by S, so the queue pops the node with the smallest S first;
            // equal S returns 0.
            if ( a.S > b.S )
                return 1;
            else if ( a.S < b.S )
                return -1;

            return 0;
        }
    }
}
