// Stand-in for ABP's Volo.Abp.Data package (not served here): the attribute that names a DbContext's connection string.
using System;

namespace Volo.Abp.Data
{
    public class ConnectionStringNameAttribute : Attribute
    {
        public string Name { get; }

        public ConnectionStringNameAttribute(string name)
        {
            Name = name;
        }
    }
}
