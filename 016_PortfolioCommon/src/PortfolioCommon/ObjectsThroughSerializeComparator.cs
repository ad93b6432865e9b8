/*
 * Detects change by comparing binary-formatted snapshots. The constructor serializes the given
 * object once. IsChanged serializes any object and compares its bytes with that snapshot. Changed
 * runs the same check on the stored object to reveal changes made since construction. Construction
 * throws if BinaryFormatter cannot serialize the object graph.
 */
namespace PortfolioCommon {
    public sealed class ObjectsThroughSerializeComparator {
        public ObjectsThroughSerializeComparator(object _obj) {
            m_Obj = _obj;
            m_serialized_data = serialize(m_Obj);
        }
        /// <summary>
        /// Arrays of different lengths differ at once; otherwise the first unequal byte decides.
        /// </summary>
        private static bool is_equal(byte[] _left, byte[] _right) {
            if (_left.Length != _right.Length)
                return false;
            for(int i=0;i<_left.Length;++i)
                if (_left[i] != _right[i])
                    return false;
            return true;
        }
        public bool IsChanged(object _obj) {
            byte[] data = serialize(_obj);
            return !is_equal(data, m_serialized_data);
        }
        public bool Changed { get { return IsChanged(m_Obj); } }

        static byte[] serialize(object _obj) {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, _obj);
            return ms.GetBuffer();
        }

        readonly object m_Obj;
        readonly byte[] m_serialized_data;
    }
}
