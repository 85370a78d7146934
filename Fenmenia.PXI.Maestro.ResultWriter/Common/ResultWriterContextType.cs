namespace Fenmenia.PXI.Maestro.ResultWriter.Common
{
    /// <summary>
    /// Kind of a result context. The values are the ones the native result writer passes.
    /// </summary>
    public enum ResultWriterContextType
    {
        afPt_ResultWriterContextType_User = 0,
        afPt_ResultWriterContextType_UserProperty = 1,
        afPt_ResultWriterContextType_ResultSet = 2,
        afPt_ResultWriterContextType_TestPlan = 3,
        afPt_ResultWriterContextType_TestGroup = 4,
        afPt_ResultWriterContextType_TestPoint = 5,
        afPt_ResultWriterContextType_ResultGroup = 6,
        afPt_ResultWriterContextType_Result = 7,
        afPt_ResultWriterContextType_ResultType = 8,
        afPt_ResultWriterContextType_Value = 9,
        afPt_ResultWriterContextType_Array = 10,
        afPt_ResultWriterContextType_GenericObject = 11,
        afPt_ResultWriterContextType_TraceObject = 12,
    }
}
