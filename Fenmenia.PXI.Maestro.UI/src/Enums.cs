/*
 * Defines the choices that control limit checking, tree insertion, GUI mode and result field
 * selection. The two limit enums carry EnumText attributes, and their TypeConverter turns those
 * attributes into the display text shown for each member. Members take implicit values in
 * declaration order starting at 0.
 */
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI
{
    // How a result is checked against its limits
    [TypeConverter(typeof(EnumTextTypeConverter))]
    public enum ComparisonType
    {
        /// <summary>
        /// As the first member it is 0, so a ComparisonType that is never set defers to its test
        /// group.
        /// </summary>
        [EnumText("Inherited from Test Group")]
        InheritedFromTestGroup,
        [EnumText("No check")]
        None,
        [EnumText("Compare with High/Low Limits")]
        BothLimits,
        [EnumText("Compare with High Limit")]
        HighLimit,
        [EnumText("Compare with Low Limit")]
        LowLimit,
        /// <summary>
        /// Passes only on equality with the given value; NoMatchValue below is the inverse.
        /// </summary>
        [EnumText("Must match exact value")]
        MatchValue,
        [EnumText("Must not match exact value")]
        NoMatchValue
    }

    // How array results are compared with their limits
    [TypeConverter(typeof(EnumTextTypeConverter))]
    public enum LimitType
    {
        /// <summary>
        /// Being first, this is 0 and is the default, so a LimitType left unset checks every array
        /// element against one value.
        /// </summary>
        [EnumText("Compare all elements with the same value")]
        CompareAgainstFixedValue,
        [EnumText("Compare each element with a different value")]
        CompareAgainstArray
    }

    public enum InsertMode
    {
        InsertBefore,
        InsertAfter,
        /// <summary>
        /// Unlike the two insert modes, this places the new node as a child of the target and not
        /// as a sibling.
        /// </summary>
        AddChild
    }

    public enum MaestroGuiMode
    {
        DeveloperView,
        ProductionView
    }

    /// <summary>
    /// Its 19 members run implicitly from TestPlanName = 0 to RetryCount = 18, so inserting or
    /// reordering a member shifts every value after it.
    /// </summary>
    internal enum ResultFields
    {
        TestPlanName,
        TestGroupName,
        TestGroupType,
        RawTestGroupType,
        RawCustomTestGroupType,
        RawCustomTestGroupName,
        TestPointName,
        ResultName,
        ResultType,
        Value,
        PassFail,
        Limits,
        IterationCount,
        TestPlanNodeName,
        CurrentLoopCount,
        CurrentResultSetID,
        ResultGroup,
        Index,
        RetryCount
    }
}
