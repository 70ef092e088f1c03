namespace RatStats.Module.Infastructure.Enums
{
    // Where screens, reports and calculations name one choice differently, the names are aliases
    // of one value, so that a choice set under one name is seen under the other.

    public enum SupportedFileType
    {
        UnsupportedFileType, UNSUPPORTED = UnsupportedFileType, Unknown = UnsupportedFileType,
        // The RHC two-stage view skips its column checks for "zip and txt" as the two-stage view
        // does for Excel and no file: txt is no file chosen, zip an .xlsx workbook.
        NoneSelected, NotSelected = NoneSelected, SELECT = NoneSelected, Select_Type = NoneSelected, ChooseAFile = NoneSelected, txt = NoneSelected,
        Text, TXT = Text, Txt = Text, SpaceDelimited = Text,
        DAT, Dat = DAT, TabDelimited = DAT,
        CSV, Csv = CSV, Comma = CSV, CommaDelimited = CSV,
        Excel, EXCEL = Excel, XLS = Excel, XLSX = Excel, Excel_xlsx = Excel, zip = Excel
    }

    public enum DataFileFormatType
    {
        NoneSelected, SELECT = NoneSelected,
        Examined, ExaminedAmt = Examined, EXAMINED_ONLY = Examined,
        Audited, AuditedAmt = Audited, AUDITED_ONLY = Audited,
        Difference, DifferenceAmt = Difference, DIFFERENCE_ONLY = Difference,
        ExaminedAudited, EXAMINED_AUDITED = ExaminedAudited,
        ExaminedDifference, EXAMINED_DIFFERENCE = ExaminedDifference,
        AuditedDifference, AUDITED_DIFFERENCE = AuditedDifference
    }

    public enum ConfidenceLevelType
    {
        // The standard levels (80, 90 and 95 percent) ...
        Default, Eighty = Default, EightyPercent = Default, _95_Percent = Default,
        // ... or one the user gives.
        Custom, CustomPercent = Custom, OtherPercent = Custom, UserDefined = Custom
    }

    public enum ConfidenceIntervalType
    {
        TwoSided,
        OneSidedUpper,
        OneSidedLower
    }

    public enum SeedGenerationType
    {
        NoSelect, CREATE = NoSelect,
        NoSeed, GenerateSeed = NoSeed, No = NoSeed,
        Seed, UserProvidedSeed = Seed, USERPROVIDE = Seed
    }

    public enum MultiStepRandomNumberType
    {
        TwoSet, SetOfTwo = TwoSet,
        ThreeSet,
        FourSet
    }

    public enum SampleSizeStratifedTotalSampleType
    {
        SampleSizeUnknown, No = SampleSizeUnknown,
        SampleSizeKnown, Yes = SampleSizeKnown
    }

    public enum StratifiedVariableBoundaryOptimizationType
    {
        EQUAL_ALLOCATION,
        B_ESTIMATE, Attribute_Variable = B_ESTIMATE,
        C_ESTIMATE, Variable = C_ESTIMATE,
        STRATA_PER_LABEL
    }

    public enum ControlVisibility
    {
        Visible,
        Collapsed
    }

    public enum RHCUserSeedSelectionType
    {
        Unset,
        UserDefinedSeedOne,
        UserDefinedSeedTwo,
        UserDefinedSeedOneAndSeedTwo
    }

    public enum RHCSampleUnitType
    {
        Unset,
        OneStage,
        // Primary units, the kind the selection template's own header names.
        TwoStage
    }

    public enum StratumSelectionType
    {
        OverallCalc,
        SpecificStratum
    }

    public enum PrimaryUnitSelectionType
    {
        Overall,
        Select
    }

    public enum AllocationCalculationType
    {
        Neyman,
        Propotional
    }

    public enum SecondaryUnitsInUniverseType
    {
        AllOne,
        Known
    }

    public enum StratifiedClusterOutputType
    {
        // The report lists each sampled cluster ...
        SampleUnit,
        // ... or the strata alone.
        StratumOnly
    }
}
