/*
 * Wraps one pass over an enumerator as an IDataReader whose columns and values come from a
 * property accessor, with null values turned into DBNull. Rows can be split into portions: Read
 * returns false once a portion's count is reached, and NextPortion moves the enumerator to the
 * next portion's first row and marks it pending, so the following Read hands it out without moving
 * again. Typed getters convert the value, and byte, char-stream and nested reads throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValteMex.Orion.NetFlow.PropertyAccessors;

namespace ValteMex.Netflow.Common
{
    /// <summary>
    /// Reads a sequence of objects as rows, with the columns of a property accessor, for bulk copy.
    /// With a portion size above 0, Read stops after that many rows and NextPortion starts the next
    /// portion while rows remain.
    /// </summary>
    internal class EnumerableDataReader<T> : IDataReader
    {
        private readonly PropertyAccessorBase<T> _accessor;
        private readonly IEnumerator<T> _rows;
        private readonly int _portion;
        private int _readInPortion;
        /// <summary>
        /// True when NextPortion has already moved to a row that Read has not handed out yet.
        /// </summary>
        private bool _hasPending;
        /// <summary>
        /// Set once the enumerator has run out; from then on Read and NextPortion return false.
        /// </summary>
        private bool _finished;
        private bool _closed;

        public EnumerableDataReader(PropertyAccessorBase<T> accessor, IEnumerable<T> rows)
            : this(accessor, rows, 0)
        {
        }

        public EnumerableDataReader(PropertyAccessorBase<T> accessor, IEnumerable<T> rows, int portion)
        {
            if (accessor == null)
                throw new ArgumentNullException("accessor");
            if (rows == null)
                throw new ArgumentNullException("rows");
            _accessor = accessor;
            _rows = rows.GetEnumerator();
            _portion = portion;
        }

        public bool Read()
        {
            // With portion 0 the count check is off and Read runs to the end of the rows.
            if (_closed || _finished || (_portion > 0 && _readInPortion >= _portion))
                return false;
            if (_hasPending)
                _hasPending = false;
            else if (!_rows.MoveNext())
            {
                _finished = true;
                return false;
            }
            // Trace with portion 2 and 5 rows: Read gives rows 1 and 2, then false; NextPortion
            // moves to row 3; Read gives rows 3 and 4, then false; NextPortion moves to row 5;
            // Read gives row 5, then false and sets finished; NextPortion then returns false.
            _readInPortion++;
            return true;
        }

        /// <summary>Starts the next portion; false when no rows are left.</summary>
        public bool NextPortion()
        {
            // Moving here instead of in Read lets the caller learn whether another portion exists
            // before starting it.
            if (_finished || !_rows.MoveNext())
            {
                _finished = true;
                return false;
            }
            _hasPending = true;
            _readInPortion = 0;
            return true;
        }

        public int FieldCount { get { return _accessor.Columns.Length; } }
        public string GetName(int i) { return _accessor.Columns[i]; }
        public int GetOrdinal(string name) { return Array.IndexOf(_accessor.Columns, name); }
        /// <summary>
        /// Reads whichever row the enumerator last moved to, so values belong to the row the last
        /// successful Read returned.
        /// </summary>
        public object GetValue(int i) { return _accessor.GetValue(_rows.Current, i) ?? DBNull.Value; }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public bool IsDBNull(int i) { return GetValue(i) == DBNull.Value; }
        /// <summary>
        /// The type comes from the current value, so a null column reports DBNull rather than a
        /// column type.
        /// </summary>
        public Type GetFieldType(int i) { return GetValue(i).GetType(); }
        public string GetDataTypeName(int i) { return GetFieldType(i).Name; }

        public int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
        public IDataReader GetData(int i) { throw new NotSupportedException(); }

        public int Depth { get { return 0; } }
        public bool IsClosed { get { return _closed; } }
        public int RecordsAffected { get { return -1; } }
        /// <summary>
        /// Column information is available only through FieldCount, GetName, GetOrdinal and the
        /// values themselves.
        /// </summary>
        public DataTable GetSchemaTable() { return null; }
        public bool NextResult() { return false; }
        public void Close() { _closed = true; }
        /// <summary>
        /// Disposing also disposes the enumerator.
        /// </summary>
        public void Dispose() { Close(); _rows.Dispose(); }
    }
}
