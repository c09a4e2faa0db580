// Stand-in for the shared object types of the maker's common library, which no registry serves:
// plain data, as the project's files use it.
using System;
using System.Collections.Generic;

namespace ZENVELIX.Common.Objects.Shared
{
    public class NameProperty
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// An id with its name in each language, keyed by culture.
    /// </summary>
    public class IdMultiLingualNamesDict
    {
        public Guid Id { get; set; }
        public Dictionary<string, NameProperty> Names { get; set; }
    }

    public class IdMultiLingualNameDescDict
    {
        public Guid Id { get; set; }
        public Dictionary<string, NameProperty> Names { get; set; }
        public Dictionary<string, NameProperty> Descriptions { get; set; }
    }

    public static class GlobalVariables
    {
    }
}
