// Stand-in for Volo.Abp.Data, which no registry serves here.
using System;

namespace Volo.Abp.Data
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ConnectionStringNameAttribute : Attribute
    {
        public string Name { get; }

        public ConnectionStringNameAttribute(string name)
        {
            Name = name;
        }
    }
}
