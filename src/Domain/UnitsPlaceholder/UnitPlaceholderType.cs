/*
 * Describes one unit of a company by Guid, multi-lingual name, level, type and parent unit, plus
 * its own work locations and departments. The internal constructor sets only Id, UnitName and
 * ParentUnit, so units built that way keep UnitLevel 0 and UnitType null. The two Add methods fill
 * the child sets and return the same instance for chaining. Unlike DepartmentPlaceholderType, it
 * has no audited base class.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Domain.UnitsPlaceholder
{
    public class UnitPlaceholderType
    {
        public Guid Id { get; protected set; }
        public Dictionary<string, NameProperty> UnitName { get; protected set; }
        public int UnitLevel { get; protected set; }
        public IdMultiLingualNameDescDict? UnitType { get; protected set; }
        public IdMultiLingualNamesDict? ParentUnit { get; protected set; }
        public ICollection<IdMultiLingualNamesDict> UnitWorkLocations { get; protected set; } = new HashSet<IdMultiLingualNamesDict>();
        public ICollection<Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType> UnitDepartments { get; protected set; } = new HashSet<Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType>();

        protected UnitPlaceholderType()
        {

        }

        internal UnitPlaceholderType(Guid id, Dictionary<string, NameProperty> unitName, IdMultiLingualNamesDict? parentUnit)
        {
            Id = id;
            UnitName = unitName;
            ParentUnit = parentUnit;
        }

        /// <summary>
        /// UnitWorkLocations is a HashSet, so an item equal to one already held is not added again.
        /// The same holds for UnitDepartments.
        /// </summary>
        public UnitPlaceholderType AddUnitWorkLocations(IdMultiLingualNamesDict unitWorkLocation)
        {
            UnitWorkLocations.Add(unitWorkLocation);
            return this;
        }

        public UnitPlaceholderType AddUnitDepartments(Placeholders.Company.Domain.DepartmentsPlaceholder.DepartmentPlaceholderType department)
        {
            UnitDepartments.Add(department);
            return this;
        }
    }
}
