/*
 * Describes one department as a fully audited aggregate with its own Guid. It holds multi-lingual
 * name and description maps, an optional logo, parent department, lead and mail alias, and an
 * active flag. Instances sit in CompanyPlaceholder.Departments and
 * UnitPlaceholderType.UnitDepartments. The setters are protected and the class has no methods, so
 * values come from the internal constructor.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities.Auditing;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Domain.DepartmentsPlaceholder
{
    public class DepartmentPlaceholderType : FullAuditedAggregateRoot<Guid>
    {
        public Dictionary<string, NameProperty> DepartmentName { get; protected set; }
        public Dictionary<string, NameProperty> DepartmentDescription { get; protected set; }
        public string? DepartmentLogo { get; protected set; }
        public IdMultiLingualNamesDict? ParentDepartment { get; protected set; }
        public IdMultiLingualNamesDict? DepartmentLead { get; protected set; }
        public bool IsActive { get; protected set; }
        public string? MailAlias { get; protected set; }

        /// <summary>
        /// Leaves every property at its default, including null name and description maps and
        /// IsActive false.
        /// </summary>
        private DepartmentPlaceholderType()
        {

        }

        internal DepartmentPlaceholderType(
            Guid id,
            Dictionary<string, NameProperty> departmentName,
            Dictionary<string, NameProperty> departmentDescription,
            string? departmentLogo,
            IdMultiLingualNamesDict? parentDepartment,
            IdMultiLingualNamesDict? departmentLead,
            bool isActive,
            string? mailAlias) : base(id)
        {
            DepartmentName = departmentName;
            DepartmentDescription = departmentDescription;
            DepartmentLogo = departmentLogo;
            ParentDepartment = parentDepartment;
            DepartmentLead = departmentLead;
            IsActive = isActive;
            MailAlias = mailAlias;
        }
    }
}
