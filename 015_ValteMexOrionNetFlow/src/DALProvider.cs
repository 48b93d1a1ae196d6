/*
 * Maps each type argument to one data access object. Add stores it under typeof(T), replaces any
 * earlier one and returns the provider so calls can chain. GetDAL throws when nothing was added
 * under that exact type.
 */
using System;
using System.Collections.Generic;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// The data access objects the collector's business-layer service asks for, by interface.
    /// </summary>
    internal class DALProvider : IDALProvider
    {
        private readonly Dictionary<Type, object> _dals = new Dictionary<Type, object>();

        public DALProvider Add<T>(T dal) where T : class
        {
            _dals[typeof(T)] = dal;
            return this;
        }

        public T GetDAL<T>() where T : class
        {
            object dal;
            if (!_dals.TryGetValue(typeof(T), out dal))
                throw new InvalidOperationException("No data access object for " + typeof(T).Name + ".");
            return (T)dal;
        }
    }
}
