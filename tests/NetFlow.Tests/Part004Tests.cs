using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace NetFlow.Tests
{
    public class Part004Tests
    {
        [Fact]
        public void CoclassInterfacesCreateTheirClassUnderTheClassInterfaceIid()
        {
            // Every declaration loads (Mono can reflect over COM types, never create them); `new X()`
            // creates X's coclass and asks it for X, whose IID must be that of _X.
            var coclassInterfaces = typeof(OrionNPMWeb.Application).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.IsDefined(typeof(CoClassAttribute), false)).ToList();
            Assert.True(coclassInterfaces.Count > 60);
            foreach (var t in coclassInterfaces)
            {
                var coclass = ((CoClassAttribute)t.GetCustomAttributes(typeof(CoClassAttribute), false)[0]).CoClass;
                Assert.True(t.IsImport && coclass.IsImport && t.IsAssignableFrom(coclass), t.Name);
                Assert.Equal(t.GetInterfaces().Single(i => i.Name == "_" + t.Name).GUID, t.GUID);
            }
            Assert.Equal(typeof(OrionNPMWeb.ApplicationClass), ((CoClassAttribute)typeof(OrionNPMWeb.Application).GetCustomAttributes(typeof(CoClassAttribute), false)[0]).CoClass);
        }
    }
}
