/*
 * Builds sample templates and their parts with fresh ids on every call. Names are English-only,
 * which is why the tests read them back through the en key.
 */
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Enums.Company;
using ZENVELIX.Common.Objects.Company;
using ZENVELIX.Common.Objects.ProductMasters;
using ZENVELIX.Common.Objects.Shared;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.CompaniesPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.DepartmentsPlaceholder;
using ZENVELIX.Common.Placeholders.Company.Application.Contracts.UnitsPlaceholder;

namespace CompanyPlaceholderLib.Tests;

/// <summary>
/// A template as a host sends it: two departments (the second led by LeadId), a unit with a work
/// location and a department, and one of each company list.
/// </summary>
public static class Samples
{
    /// <summary>
    /// Static, so every template built in the run gives its Engineering department this same lead
    /// id, and the tests pass it to GetDepartmentsByLeadUserId.
    /// </summary>
    public static readonly Guid LeadId = Guid.NewGuid();

    /// <summary>
    /// Each name dictionary holds only the en key, so reading any other key would throw
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, NameProperty> Names(string name) => new() { ["en"] = new NameProperty { Name = name } };

    public static IdMultiLingualNamesDict Item(string name) => new() { Id = Guid.NewGuid(), Names = Names(name) };

    /// <summary>
    /// The description appends team to the name, so Finance gets Finance team; the lead stays null
    /// unless one is passed.
    /// </summary>
    public static DepartmentPlaceholderTypeDto Department(string name, IdMultiLingualNamesDict lead = null) => new()
    {
        Id = Guid.NewGuid(), DepartmentName = Names(name), DepartmentDescription = Names(name + " team"),
        DepartmentLead = lead, IsActive = true
    };

    /// <summary>
    /// A null tenantId leaves the template on the host side; tests that check tenant isolation pass
    /// their own tenant id.
    /// </summary>
    public static CompanyPlaceholderDto Template(Guid? tenantId = null) => new()
    {
        Id = Guid.NewGuid(),
        TenantId = tenantId,
        CompanyName = Names("Acme"),
        CompanyID = "ACME-01",
        ShortCode = "ACME",
        CompanyIndustry = CompanyIndustryEnum.Manufacturing,
        UnitsAllowed = true,
        AllowedUnitLevels = 2,
        Addresses = new HashSet<Address> { new() { AddressLine = "1 Main St", City = "Springfield" } },
        WorkLocations = new List<IdMultiLingualNamesDict> { Item("Head office") },
        Designations = new List<IdMultiLingualNamesDict> { Item("Engineer") },
        Departments = new List<DepartmentPlaceholderTypeDto>
        {
            Department("Finance"),
            Department("Engineering", new IdMultiLingualNamesDict { Id = LeadId, Names = Names("Lead") })
        },
        Units = new List<UnitPlaceholderTypeDto>
        {
            new()
            {
                // The unit's department is separate from the two company departments, so company
                // reads and unit reads return different lists.
                Id = Guid.NewGuid(), UnitName = Names("North"),
                UnitWorkLocations = new List<IdMultiLingualNamesDict> { Item("North office") },
                UnitDepartments = new List<DepartmentPlaceholderTypeDto> { Department("North sales") }
            }
        },
        Roles = new HashSet<IdMultiLingualNamesDict> { Item("Manager") },
        EmployementTypes = new HashSet<IdMultiLingualNamesDict> { Item("Full time") },
        SeparationCategoryReasons = new HashSet<SeparationCategoryReasonObject> { new() { Id = Guid.NewGuid(), Category = Names("Resignation") } }
    };
}
