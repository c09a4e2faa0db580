/*
 * Describes one department in a company's seed data: its key, multilingual name and description,
 * logo, parent department, lead, active flag and mail alias.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;

public class DepartmentPlaceholderTypeDto
{
    public Guid Id { get; set; }

    public Dictionary<string, NameProperty> DepartmentName { get; set; }

    public Dictionary<string, NameProperty> DepartmentDescription { get; set; }

    public string DepartmentLogo { get; set; }

    /// <summary>
    /// The parent and lead are references given as an id with multilingual names, not nested
    /// department or user objects.
    /// </summary>
    public IdMultiLingualNamesDict ParentDepartment { get; set; }

    public IdMultiLingualNamesDict DepartmentLead { get; set; }
    public bool IsActive { get; set; }
    public string MailAlias { get; set; }
}
