/*
 * Exposes a whole object as a single column. Columns holds the one name, and GetValue returns the
 * object itself or, when a converter was given, the converter's result.
 */
using System;

namespace ValteMex.Orion.NetFlow.PropertyAccessors
{
	class SingleTypeAccessor<T> : PropertyAccessorBase<T>
	{
		private readonly string[] _columnname = new string[1];

	    public SingleTypeAccessor(string columname)
            : this(columname, null)
	    {
	    }

		public SingleTypeAccessor(string columnname, SingleTypeAcccessorConvert convert)
		{
			_columnname[0] = columnname;
            _convert = convert;
        }

		public override string[] Columns { get { return _columnname; } }

		public delegate Object SingleTypeAcccessorConvert(T obj);

	    private SingleTypeAcccessorConvert _convert;

		public override Object GetValue(T obj, int index)
		{
			// Index 0 is the only valid column, and any other index throws.
			if (index == 0)
			{
                if (_convert == null)
                {
                    return obj;
                }
                else
                {
                    return _convert(obj);
                }
			}

            throw new ArgumentOutOfRangeException("index");
		}
	}
}
