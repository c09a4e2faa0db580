// Stand-in for the company object types and enums of the maker's common library, which no
// registry serves: plain data.
using System;
using System.Collections.Generic;
using ZENVELIX.Common.Objects.Shared;

namespace ZENVELIX.Common.Objects.Company
{
    public class Address
    {
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class DisplaySettingEntity
    {
        public string DateFormat { get; set; }
        public string TimeFormat { get; set; }
    }

    public class LocaleSettingEntity
    {
        public string Language { get; set; }
        public string TimeZone { get; set; }
        public string Currency { get; set; }
    }

    public class FinYearEntity
    {
        public int StartMonth { get; set; }
        public int EndMonth { get; set; }
    }
}

namespace ZENVELIX.Common.Objects.ProductMasters
{
    public class SeparationCategoryReasonObject
    {
        public Guid Id { get; set; }
        public Dictionary<string, NameProperty> Category { get; set; }
        public List<IdMultiLingualNamesDict> Reasons { get; set; }
    }
}

namespace ZENVELIX.Common.Enums.Company
{
    public enum CompanyIndustryEnum
    {
        Other,
        InformationTechnology,
        Manufacturing,
        Retail,
        Services
    }
}
