/*
 * Defines integer-coded enums for ad metadata: gender, marital status and education level. Each
 * uses Unknown as zero, so an unset or default value reads as Unknown.
 */
using System;

namespace AdColony
{
    /// Gender
    public enum AdMetadataGenderType {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    /// Marital status
    public enum AdMetadataMaritalStatusType {
        Unknown = 0,
        Single = 1,
        Married = 2
    }

    /// Education level
    public enum AdMetadataEducationLevelType {
        Unknown = 0,
        GradeSchool = 1,
        SomeHighSchool = 2,
        HighSchool = 3,
        SomeCollege = 4,
        AssociateDegree = 5,
        BachelorDegree = 6,
        GraduateDegree = 7
    }
}
