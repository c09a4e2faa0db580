/*
 * Two unit DTO shapes: a create/update form and a read form. Both have Id, multilingual name,
 * parent unit, work locations and departments. Only the create/update form adds UnitLevel and
 * UnitType and starts UnitDepartments as an empty collection; the read form leaves every
 * collection null until it is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder
{
    public class CreateUpdateUnitPlaceholderTypeDto
    {
        public Guid Id { get; set; }
        public Dictionary<string, NameProperty> UnitName { get; set; }
        public int UnitLevel { get; set; }
        public IdMultiLingualNameDescDict UnitType { get; set; }
        public IdMultiLingualNamesDict ParentUnit { get; set; }
        public ICollection<IdMultiLingualNamesDict> UnitWorkLocations { get; set; }
        public ICollection<DepartmentPlaceholderTypeDto> UnitDepartments { get; set; } = new Collection<DepartmentPlaceholderTypeDto>();
    }
    public class UnitPlaceholderTypeDto
    {
        public Guid Id { get; set; }
        public Dictionary<string, NameProperty> UnitName { get; set; }
        public IdMultiLingualNamesDict ParentUnit { get; set; }
        /// <summary>
        /// May be null; CreateAsync reads it through ?. before copying.
        /// </summary>
        public ICollection<IdMultiLingualNamesDict> UnitWorkLocations { get; set; }
        public ICollection<DepartmentPlaceholderTypeDto> UnitDepartments { get; set; }
    }
}
