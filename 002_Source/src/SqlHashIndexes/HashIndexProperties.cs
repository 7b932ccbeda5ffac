/*
 * Exposes the bucket count of a nonclustered hash index and computes the neighbouring power of
 * two, for stepping that count down or up.
 */
using Devart.DbForge.DbObjects.SqlServer;
using Devart.DbForge.SqlServer;
using SqlIndexViewModels;
using System;
using System.Runtime.CompilerServices;

namespace SqlHashIndexes
{
    internal class HashIndexProperties : SqlIndexViewModel
    {
        public int BucketCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetHashIndex().BucketCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An unchanged value skips both the write and the notification.
                if (BucketCount == value)
                    return;

                GetHashIndex().BucketCount = value;
                OnPropertyChanged("BucketCount");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private SqlRelationalHashIndex GetHashIndex()
        {
            return (SqlRelationalHashIndex)DbObject;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNeighbourPowerOfTwo(int bucketCount, bool multiply)
        {
            // A power of two is halved or doubled: 1024 gives 512 or 2048. Otherwise the floor of
            // log2 gives the power just below: for 1000 it is 9, so the result is 512 down or 1024
            // up.
            if (IsPowerOfTwo(bucketCount))
            {
                if (!multiply)
                    return bucketCount >> 1;
                return bucketCount << 1;
            }
            double pow = Math.Floor(Math.Log(bucketCount, 2));
            return (int)Math.Pow(2, multiply ? pow + 1 : pow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetIndexType()
        {
            return DbObjectSqlSR.NonclusteredHash;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPowerOfTwo(int bucketCount)
        {
            // x & (x - 1) clears the lowest set bit, so it is zero only when one bit is set; zero
            // itself is excluded. For example, 8 & 7 is 0, while 12 & 11 is 8.
            return bucketCount != 0 && (bucketCount & (bucketCount - 1)) == 0;
        }
    }
}
