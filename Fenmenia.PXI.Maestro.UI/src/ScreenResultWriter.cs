using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Fenmenia.PXI.Maestro.UI {
  internal class ScreenResultWriter :Fenmenia.PXI.Maestro.ResultWriter.IResultWriter {
    public event ResultAvailableEventHandler ResultAvailable;
    public event TestGroupStartedEventHandler TestGroupStarted;
    public event TestGroupFinishedEventHandler TestGroupFinished;
    public event TestPointStartedEventHandler TestPointStarted;
    public event TestPointFinishedEventHandler TestPointFinished;
    public event NewIterationEventHandler NewIteration;
    public event NewDutContextEventHandler NewDutContext;
    public event CloseDutContextEventHandler CloseDutContext;
    public event DutInformationEventHandler DutInformationAvailable;
    public event ResultViewControl.GetTestPlanItemHandler GetTestPlanItem;

    private Fenmenia.PXI.Maestro.ResultWriter.DotNetResultWriter dotNetResultWriter;
    private Dictionary<int,Dictionary<string,string>> userPropertyValues = new Dictionary<int,Dictionary<string,string>>();
    private string testPlanVersion;
    private int currentIteration = 1;
    private int totalNumIterations = 1;
    private int nextResultSet = 1;
    private List<int> dutIndexValues = new List<int>();
    private Dictionary<int,int> resultSetMap = new Dictionary<int,int>();
    private bool ignoreAllResults = false;

    public ScreenResultWriter() {
    }

    public int CurrentIteration {
      get {
        return currentIteration;
      }
    }

    public int TotalNumIterations {
      get {
        return totalNumIterations;
      }
    }

    /// <summary>
    /// Returns the result set id and gives the per-DUT position within it through `resultSetIndex`.
    /// The first call for a DUT index since `CreateFactory` records position 0 and advances
    /// `nextResultSet`. Later calls only raise the position. Example: with `nextResultSet` at 1,
    /// DUT 0 gets id 2 and index 0, DUT 0 again gets id 2 and index 1, and DUT 1 then gets id 3 and
    /// index 0.
    /// </summary>
    public int GetNextResultSet(int dutIndex, out int resultSetIndex) {
      if( !resultSetMap.ContainsKey(dutIndex) ) {
        resultSetMap.Add(dutIndex, 0);
      }
      else {
        resultSetMap[dutIndex] = resultSetMap[dutIndex] + 1;
      }
      resultSetIndex = resultSetMap[dutIndex];
      if( resultSetIndex == 0 ) {
        nextResultSet++;
      }
      return nextResultSet;
    }

    public void SetDotNetResultWriter(Fenmenia.PXI.Maestro.ResultWriter.DotNetResultWriter dotNetResultWriter) {
      this.dotNetResultWriter = dotNetResultWriter;
    }

    public void SetExecutionPropertyValues(int dutIndex, Dictionary<string,string> dutUserPropertyValues, string testPlanVersion) {
      lock( userPropertyValues ) {
        userPropertyValues[dutIndex] = dutUserPropertyValues;
      }
      this.testPlanVersion = testPlanVersion;
    }

    /// <summary>
    /// The first run in a loop resets the iteration to 1, and later runs count up. `NewIteration`
    /// carries the last result set id handed out.
    /// </summary>
    public void StartExecution(bool firstInLoop, int totalNumIterations, List<int> dutIndexValues) {
      this.dutIndexValues = dutIndexValues;
      if( firstInLoop ) {
        currentIteration = 1;
      }
      else {
        currentIteration++;
      }
      this.totalNumIterations = totalNumIterations;

      if( NewIteration != null ) {
        NewIteration( this, nextResultSet );
      }
    }

    /// <summary>
    /// An index outside the list maps to 0.
    /// </summary>
    public int GetRealDutIndexFromMaestroIndex(int maestroDutIndex) {
      if( maestroDutIndex < dutIndexValues.Count ) {
        return dutIndexValues[maestroDutIndex];
      }
      return 0;
    }

    public Dictionary<int,Dictionary<string,string>> UserPropertyValues {
      get {
        return userPropertyValues;
      }
    }

    public string TestPlanVersion {
      get {
        return testPlanVersion;
      }
    }

    protected void OnResultAvailable(ResultTypeContext result) {
      if( ResultAvailable != null ) {
        ResultAvailable( this, result );
      }
    }

    protected void OnTestGroupStarted(TestGroupContext testGroup) {
      if( TestGroupStarted != null ) {
        TestGroupStarted( this, testGroup );
      }
    }

    protected void OnTestGroupFinished(TestGroupContext testGroup) {
      if( TestGroupFinished != null ) {
        TestGroupFinished( this, testGroup );
      }
    }

    protected void OnTestPointStarted(TestPointContext testPoint) {
      if( TestPointStarted != null ) {
        TestPointStarted( this, testPoint );
      }
    }

    protected void OnTestPointFinished(TestPointContext testPoint) {
      if( TestPointFinished != null ) {
        TestPointFinished( this, testPoint );
      }
    }

    protected void OnNewDutContext(DutContext dut) {
      if( NewDutContext != null ) {
        NewDutContext( this, dut );
      }
    }

    protected void OnCloseDutContext(DutContext dut) {
      if( CloseDutContext != null ) {
        CloseDutContext( this, dut );
      }
    }

    protected void OnDutInformationAvailable(DutContext dut, string name, string data) {
      if( DutInformationAvailable != null ) {
        DutInformationAvailable( this, dut, name, data);
      }
    }


    public bool IgnoreAllResults {
      get {
        return ignoreAllResults;
      }
      set {
        ignoreAllResults = value;
      }
    }

    internal TestPlanNodeBase GetTestPlanElement(ContextBase context, ResultSettings.ResultSearchOption resultSearchType, out TestPlanNodeBase subNode) {
      subNode = null;
      if( GetTestPlanItem != null ) {
        return GetTestPlanItem(context, resultSearchType, out subNode);
      }
      return null;
    }

    #region IResultWriter Members

    /// <summary>
    /// Clearing the map restarts every DUT's position at 0 for the new factory. `nextResultSet` is
    /// not reset, so ids keep rising across factories.
    /// </summary>
    Fenmenia.PXI.Maestro.ResultWriter.IFactory Fenmenia.PXI.Maestro.ResultWriter.IResultWriter.CreateFactory(string resourceString) {
      resultSetMap.Clear();
      return new ResultWriterFactory(this);
    }

    #endregion

    class ResultWriterFactory : Fenmenia.PXI.Maestro.ResultWriter.IFactory {
      private ScreenResultWriter parent;

      public ResultWriterFactory(ScreenResultWriter parent) {
        this.parent = parent;
      }

      #region IFactory Members

      Fenmenia.PXI.Maestro.ResultWriter.IContext Fenmenia.PXI.Maestro.ResultWriter.IFactory.CreateDutContext(int dutIndex) {
        DutContext context = new DutContext(dutIndex, parent);
        return context;
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IFactory.DestroyInstance() {
      }

      #endregion
    }

    public abstract class ContextBase : Fenmenia.PXI.Maestro.ResultWriter.IUpdateStatusContext, Fenmenia.PXI.Maestro.ResultWriter.IExtendedContext, Fenmenia.PXI.Maestro.ResultWriter.IContext {
      private ContextBase parentContext;
      string contextName;
      private List<ContextBase> childContexts = new List<ContextBase>();
      bool closed;
      object value;
      object tag;
      Dictionary<string,string> metaData = new Dictionary<string,string>();

      public ContextBase(ContextBase parentContext, string contextName) {
        this.parentContext = parentContext;
        this.contextName = contextName;
      }

      /// <summary>
      /// `AllClosed` needs this context and its whole subtree closed. When that holds, the parent
      /// is told, so completion walks up the tree as the last open descendant closes, whichever
      /// order the closes arrive in.
      /// </summary>
      public void CompleteIfAllClosed() {
        if( this.AllClosed ) {
          OnAllClosed();
          if( parentContext != null ) {
            parentContext.OnChildClosed( this );
          }
        }
      }
      protected virtual void OnAllClosed() {
      }

      private void UpdateLimitCheck() {
      }

      internal virtual void OnChildClosed(ContextBase childContext) {
        this.CompleteIfAllClosed();
      }

      // Issues closing context or a child.
      protected bool Closed {
        get {
          return closed;
        }
      }

      // Closed and all children have been closed
      protected bool AllClosed {
        get {
          if( !closed ) {
            return false;
          }
          foreach( ContextBase child in childContexts ) {
            if( !child.AllClosed ) {
              return false;
            }
          }
          return true;
        }
      }
      public ContextBase ParentContext {
        get {
          return parentContext;
        }
      }

      public string ContextName {
        get {
          return contextName;
        }
      }

      public List<ContextBase> ChildContexts {
        get {
          return childContexts;
        }
      }

      public object Value {
        get {
          return value;
        }
      }

      public virtual Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t ResultType {
        get {
          return default(Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t);
        }
      }

      public Limits.LimitsResult LimitsResult {
        get {
          return this.GetLimitsResult();
        }
      }

      public object Tag {
        get {
          return tag;
        }
        set {
          tag = value;
        }
      }

      public string GetMetaData(string name) {
        if( metaData.ContainsKey(name) ) {
          return metaData[name];
        }
        return null;
      }

      /// <summary>
      /// Fields not answered here go to the parent. A retry count of "0" shows as blank.
      /// </summary>
      public virtual string GetText(ResultFields field, int index) {
        if( field == ResultFields.TestPlanNodeName ) {
          return null;
        }
        if( field == ResultFields.PassFail ) {
          switch( LimitsResult ) {
            case Limits.LimitsResult.Pass:
              return "Pass";
            case Limits.LimitsResult.Fail:
              return "Fail";
            case Limits.LimitsResult.Error:
              return "Error";
            default:
              return "";
          }
        }
        else if( field == ResultFields.RetryCount ) {
          string val = GetMetaData("retryCount");
          if( val != null ) {
            return (val=="0") ? "" : val;
          }
        }
        if( parentContext == null ) {
          return null;
        }
        return parentContext.GetText( field, index );
      }


      public Limits.LimitsResult GetResultStatus() {
        return GetResultStatus(-1);
      }

      /// <summary>
      /// A negative index returns this context's own limit result. Otherwise child statuses are
      /// merged: Fail outranks Error, Error outranks Pass, and Pass outranks NotChecked. Example:
      /// children Pass, NotChecked, Error give Error. The loop stops at the first Fail because
      /// nothing can outrank it.
      /// </summary>
      public virtual Limits.LimitsResult GetResultStatus(int index) {
        if( index < 0 ) {
          return LimitsResult;
        }
        Limits.LimitsResult result = Limits.LimitsResult.NotChecked;
        Limits.LimitsResult childStatus;
        foreach( ContextBase child in childContexts ) {
          childStatus = child.GetResultStatus(index);
          switch( result ) {
            case Limits.LimitsResult.NotChecked:
              result = childStatus;
              break;
            case Limits.LimitsResult.Pass:
              if( childStatus != Limits.LimitsResult.NotChecked ) {
                result = childStatus;
              }
              break;
            case Limits.LimitsResult.Error:
              if( childStatus == Limits.LimitsResult.Fail ) {
                result = childStatus;
              }
              break;
          }
          if( result == Limits.LimitsResult.Fail ) {
            break;
          }
        }
        return result;
      }

      public virtual bool HasError {
        get {
          return false;
        }
      }

      /// <summary>
      /// Builds a plain object tree from the written values. A context's own `Value` wins over its
      /// children. The first child error stops collection and is returned instead of a value.
      /// </summary>
      public virtual object BuildResultObject(out string errorString) {
        string index = GetMetaData( "index" );
         errorString = GetMetaData("error");
        object result = null;
        if( errorString == null ) {
          result = Value;
          if( result == null ) {
            List<object> list = new List<object>();
            foreach( ContextBase child in ChildContexts ) {
              string childError;
              object childResult = child.BuildResultObject( out childError );
              if( childError == null ) {
                list.Add( childResult );
              }
              else {
                if( errorString != null ) {
                  break;
                }
                errorString = childError;
                break;
              }
            }
            // Child values are collapsed: none gives null, and a single one is unwrapped unless
            // this is an array. Example: one child of a value context gives that child's object,
            // while one child of an `ArrayContext` gives a one-element array.
            if( errorString == null ) {
              bool isArray = (this is ArrayContext);
              if( list.Count == 0 ) {
                result = null;
              }
              else if( list.Count == 1 && !isArray ) {
                result = list[0];
              }
              else {
                result = list.ToArray();
              }
            }
          }
        }
        // With "index" metadata, the value, error and limit details are wrapped in an
        // `IndexedResult` and the error is cleared. The error then travels inside the wrapper
        // rather than stopping the parent's collection.
        if( index != null ) {
          Limits.LimitsResult limitResult = this.GetLimitsResult();
          string limitsString = ConstructLimitsString();
          result = new IndexedResult(index, result, errorString, limitResult, limitsString);
          errorString = null;
        }
        return result;
      }

      /// <summary>
      /// Unknown or missing "limitCheck" text reads as NotChecked.
      /// </summary>
      public Limits.LimitsResult GetLimitsResult() {
        string limitCheck = GetMetaData("limitCheck");
        if( limitCheck != null ) {
          switch( limitCheck ) {
            case "pass":
              return Limits.LimitsResult.Pass;
            case "fail":
              return Limits.LimitsResult.Fail;
            case "error":
              return Limits.LimitsResult.Error;
          }
        }
        return Limits.LimitsResult.NotChecked;
      }

      /// <summary>
      /// NotChecked removes "limitCheck" so that `GetLimitsResult` reads NotChecked again.
      /// </summary>
      public void SetLimitsResult(Limits.LimitsResult limitsResult) {
        switch( limitsResult ) {
          case Limits.LimitsResult.Pass:
            WriteMetaData( "limitCheck", "pass" );
            break;
          case Limits.LimitsResult.Fail:
            WriteMetaData( "limitCheck", "fail" );
            break;
          case Limits.LimitsResult.Error:
            WriteMetaData( "limitCheck", "error" );
            break;
          default:
            if( metaData.ContainsKey( "limitCheck" ) ) {
              metaData.Remove( "limitCheck" );
            }
            break;
        }
      }

      /// <summary>
      /// Builds display text from the limit metadata. Returns null without "limitType", or when the
      /// values that kind of limit needs are missing. A second comma-separated part of "absolute"
      /// shows the result as `Abs(Result)`. Example: "inclusive, absolute" with low 1 and high 5
      /// gives "1 &lt;= Abs(Result) &lt;= 5", and "exclusive" with only low 2 gives "Result &gt;
      /// 2".
      /// </summary>
      protected string ConstructLimitsString() {
        string limitType = GetMetaData("limitType");
        if( limitType == null ) {
          return null;
        }
        string lowLimit = GetMetaData("lowLimit");
        string highLimit = GetMetaData("highLimit");
        string targetValue = GetMetaData("targetValue");
        string[] limitTypeArray = limitType.Split(',');
        string resultName = "Result";
        if( limitTypeArray.Length > 1 && limitTypeArray[1].Trim() == "absolute" ) {
          resultName = "Abs(Result)";
        }
        string equal = "";
        string limitKind = limitTypeArray[0].Trim();
        switch( limitKind ) {
          case "equal":
            if( targetValue != null ) {
              return string.Format("{1} == {0}", targetValue, resultName );
            }
            break;
          case "not equal":
            if( targetValue != null ) {
              return string.Format("{1} != {0}", targetValue, resultName );
            }
            break;
          case "inclusive":
          case "exclusive":
            if( limitKind == "inclusive" ) {
              equal = "=";
            }
            if( lowLimit != null ) {
              if( highLimit != null ) {
                return string.Format("{0} <{1} {2} <{1} {3}", lowLimit, equal, resultName, highLimit);
              }
              return string.Format("{0} >{1} {2}", resultName, equal, lowLimit);
            }
            else if( highLimit != null ) {
              return string.Format("{0} <{1} {2}", resultName, equal, highLimit);
            }
            break;
        }
        return null;
      }

      public virtual int GetResultCount() {
        return 0;
      }
      protected virtual void OnResultAvailable(ResultTypeContext result) {
        if( parentContext == null ) {
          return;
        }
        parentContext.OnResultAvailable(result);
      }

      protected virtual void OnTestGroupStarted(TestGroupContext testGroup) {
        if( parentContext == null ) {
          return;
        }
        parentContext.OnTestGroupStarted(testGroup);
      }

      protected virtual void OnTestGroupFinished(TestGroupContext testGroup) {
        if( parentContext == null ) {
          return;
        }
        parentContext.OnTestGroupFinished(testGroup);
      }

      protected virtual void OnTestPointStarted(TestPointContext testPoint) {
        if( parentContext == null ) {
          return;
        }
        parentContext.OnTestPointStarted(testPoint);
      }

      protected virtual void OnTestPointFinished(TestPointContext testPoint) {
        if( parentContext == null ) {
          return;
        }
        parentContext.OnTestPointFinished(testPoint);
      }

      public virtual DutContext Dut {
        get {
          if( parentContext == null ) {
            return null;
          }
          return parentContext.Dut;
        }
      }

      public virtual ScreenResultWriter ScreenResultWriter {
        get {
          if( parentContext == null ) {
            return null;
          }
          return parentContext.ScreenResultWriter;
        }
      }

      public virtual bool CanInspectValue(int index) {
        return false;
      }

      public virtual void InspectValue(int index) {
      }

      public virtual bool CanSaveAsCsv(int index) {
        return false;
      }

      public virtual void SaveAsCsv(int index, string filename) {
      }

      public virtual bool CanSaveCollectionAsCsv() {
        return false;
      }

      public virtual void SaveCollectionAsCsv(string filename) {
      }

      public virtual bool CanDisplayTrace(int index, bool isReferenceTrace) {
        return false;
      }

      #region IContext Members

      /// <summary>
      /// Returns null and records nothing while `IgnoreAllResults` is set or for an unhandled type.
      /// The writer is reached through the parent chain up to the `DutContext`.
      /// </summary>
      Fenmenia.PXI.Maestro.ResultWriter.IContext Fenmenia.PXI.Maestro.ResultWriter.IContext.CreateContext( string contextName, Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType contextType ) {
        ContextBase context = null;
        if( !this.ScreenResultWriter.IgnoreAllResults ) {
          switch( contextType ) {
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_User:
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_UserProperty:
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_ResultSet:
              context = new UserContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_TestPlan:
              context = new TestPlanContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_TestGroup:
              context = new TestGroupContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_TestPoint:
              context = new TestPointContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_ResultGroup:
              context = new ResultGroupContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_Result:
              context = new ResultContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_ResultType:
              context = new ResultTypeContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_Value:
              context = new ValueContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_Array:
              context = new ArrayContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_GenericObject:
              context = new StructContext(this, contextName);
              break;
            case Fenmenia.PXI.Maestro.ResultWriter.Common.ResultWriterContextType.afPt_ResultWriterContextType_TraceObject:
              context = new TraceContext(this, contextName);
              break;
          }
        }
        if( context != null ) {
          childContexts.Add(context);
        }
        return context;
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.CloseContext() {
        CloseContext();
      }

      #endregion

      protected virtual void CloseContext() {
        closed = true;

        CompleteIfAllClosed();
      }

      #region IWriteContext Members

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteInteger( int value ) {
        WriteInteger( value );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteInteger64( long value ) {
        WriteInteger64( value );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteDouble( double value ) {
        WriteDouble( value );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteBoolean( bool value ) {
        WriteBoolean( value );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteString( string value ) {
        WriteString( value );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteIntegerArray( int[] values ) {
        WriteIntegerArray( values );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteInteger64Array( long[] values ) {
        WriteInteger64Array(values);
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteDoubleArray( double[] values ) {
        WriteDoubleArray( values );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteBooleanArray( bool[] values ) {
        WriteBooleanArray( values );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteStringArray( string[] values ) {
        WriteStringArray( values );
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IContext.WriteMetaData( string name, string value ) {
        WriteMetaData( name, value );
      }
      #endregion

      protected virtual void WriteInteger(int value) {
        this.value = value;
      }

      protected virtual void WriteInteger64(long value) {
        this.value = value;
      }

      protected virtual void WriteDouble(double value) {
        this.value = value;
      }

      protected virtual void WriteBoolean(bool value) {
        this.value = value;
      }

      protected virtual void WriteString(string str) {
        this.value = str;
      }

      protected virtual void WriteIntegerArray(int[] values) {
        this.value = values;
      }

      protected virtual void WriteInteger64Array(long[] values) {
        this.value = values;
      }

      protected virtual void WriteDoubleArray(double[] values) {
        this.value = values;
      }

      protected virtual void WriteBooleanArray(bool[] values) {
        this.value = values;
      }

      protected virtual void WriteStringArray(string[] strings) {
        this.value = strings;
      }

      protected virtual void WriteMetaData(string name, string value) {
        metaData[name] = value;
      }

      #region IExtendedContext Members

      void Fenmenia.PXI.Maestro.ResultWriter.IExtendedContext.OnCloseContext( nint userContextHandle ) {
        OnCloseContext( userContextHandle );
      }

      protected virtual void OnCloseContext(nint userContextHandle) {
      }

      void Fenmenia.PXI.Maestro.ResultWriter.IUpdateStatusContext.OnUpdateStatus( bool updateErrorCode, int dutErrorCode, bool updateResultStatus, Fenmenia.PXI.Maestro.ResultWriter.afPtResultWriter_ResultStatus_t resultStatus ) {
        this.OnUpdateStatus( updateErrorCode, dutErrorCode, updateResultStatus, resultStatus );
      }

      protected virtual void OnUpdateStatus(bool updateErrorCode, int dutErrorCode, bool updateResultStatus, Fenmenia.PXI.Maestro.ResultWriter.afPtResultWriter_ResultStatus_t resultStatus) {
      }

      #endregion
    }

    public class TestPlanContext : ContextBase {
      public TestPlanContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      /// <summary>
      /// Sequence names nest with "::" from the outermost test plan inward.
      /// </summary>
      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.TestPlanName ) {
          string testSequence = base.GetText(field, index);
          if( testSequence == null ) {
            testSequence = ContextName;
          }
          else {
            testSequence = testSequence + "::" + ContextName;
          }
          return testSequence;
        }
        else if( field == ResultFields.TestPlanNodeName ) {
          return this.ContextName;
        }
        return base.GetText(field, index);
      }
    }

    public class TestGroupContext : ContextBase {
      public TestGroupContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
        OnTestGroupStarted(this);
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.TestGroupName ) {
          string name = this.ContextName;
          if( name != null ) {
            return name;
          }
        }
        else if( field == ResultFields.TestGroupType ) {
          // With a "customName", the displayed type combines type, custom type and name. An
          // unparsable custom type is treated as None.
          string name = GetMetaData( "type" );
          if( name != null ) {
            string customName = GetMetaData("customName");
            if( customName != null ) {
              CustomType customType = CustomType.None;
              string customTypeString = GetMetaData("customType");
              if( customTypeString != null ) {
                try {
                  customType = (CustomType)System.Enum.Parse(typeof(CustomType), customTypeString);
                }
                catch {
                  // ignore
                }
              }
              name = new TestGroupTypeName( name, customType, customName).ToString();
            }
            return name;
          }
        }
        else if( field == ResultFields.RawTestGroupType ) {
          string type = GetMetaData("type");
          if( type != null ) {
            return type;
          }
        }
        else if( field == ResultFields.RawCustomTestGroupType ) {
          string customType = GetMetaData("customType");
          if( customType != null ) {
            return customType;
          }
        }
        else if( field == ResultFields.RawCustomTestGroupName ) {
          string customName = GetMetaData("customName");
          if( customName != null ) {
            return customName;
          }
        }
        else if( field == ResultFields.TestPlanNodeName ) {
          return this.ContextName;
        }
        return base.GetText(field, index);
      }

      protected override void OnCloseContext(nint userContextHandle) {
        OnTestGroupFinished(this);
        base.OnCloseContext(userContextHandle);
      }
    }

    public class TestPointContext : ContextBase {
      public TestPointContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
        OnTestPointStarted(this);
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.TestPointName ) {
          string name = this.ContextName;
          if( name != null ) {
            return name;
          }
        }
        else if( field == ResultFields.TestPlanNodeName ) {
          return this.ContextName;
        }
        return base.GetText(field, index);
      }      

      /// <summary>
      /// Each test group result-log setting is logged. A test point setting with the same
      /// `SettingDefinition` replaces it, otherwise the group's own setting is used. Names are
      /// written with the same prefix character that `DutContext` uses for the test plan version.
      /// </summary>
      protected override void OnCloseContext(nint userContextHandle) {
        // save test group settings
        TestPlanNodeBase subNode = null;
        TestPlanNodeBase node = this.ScreenResultWriter.GetTestPlanElement(this, ResultSettings.ResultSearchOption.TestPoint, out subNode);
        TestPoint tp = node as TestPoint;

        TestPlanNodeBase node2 = this.ScreenResultWriter.GetTestPlanElement(this, ResultSettings.ResultSearchOption.TestGroup, out subNode);
        TestGroup tg = node2 as TestGroup;

        // Get both sets of Test Setting Lists from the nodes
        if( tp != null ) {
          if( tg != null ) {
            List<TestSetting> tpSettingList = tp.GetResultLogSettings();
            List<TestSetting> tgSettingList = tg.GetResultLogSettings();

            if( tpSettingList != null && tgSettingList != null ) {
              // for each test group setting, log the test point setting with the same SettingDefinition if there is one
              foreach( TestSetting tgSet in tgSettingList ) {
                TestSetting tpSet = tgSet;
                foreach( TestSetting setting in tpSettingList ) {
                  if( setting.SettingDefinition == tgSet.SettingDefinition ) {
                    tpSet = setting;
                    break;
                  }
                }

                string name = tpSet.Name;
                string val = "";
                if( tpSet.Value != null ) {
                  val = Fenmenia.PXI.Maestro.UI.Common.TypeConversion.ConvertTypeToDisplayString(tpSet.Value);
                }
                if( name != null && val != null ) {
                  string desc = System.Convert.ToChar(12) + name;
                  ScreenResultWriter.dotNetResultWriter.WriteMetaData( userContextHandle, desc, val );
                }
              }
            }
          }
        }
        // `TestPointFinished` is raised only after the settings metadata has been written.
        OnTestPointFinished(this);
        base.OnCloseContext(userContextHandle);
      }
    }

    public class ResultGroupContext : ContextBase {
      public ResultGroupContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      /// <summary>
      /// Joins the parent's group text with "type id". Example: parent "A", type "G", id "3" give
      /// "A, G 3". Without an id only the parent text is shown.
      /// </summary>
      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.ResultGroup ) {
          string groupName = base.GetText( field, index );
          string groupType = GetMetaData( "groupType" );
          string groupId = GetMetaData( "groupId" );
          string groupInfo = null;
          if( groupId != null ) {
            groupInfo = string.Format("{0} {1}", groupType, groupId );
          }
          if( groupName == null ) {
            return groupInfo;
          }
          else if( groupInfo == null ) {
            return groupName;
          }
          return string.Format("{0}, {1}", groupName, groupInfo);
        }
        else if( field == ResultFields.TestPlanNodeName ) {
          return this.ContextName;
        }
        return base.GetText(field, index);
      }
    }

    class ResultContext : ContextBase {
      public ResultContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      /// <summary>
      /// A result with no result type children gets an "unknown" one, added and closed here. Every
      /// result thus reaches the display through a `ResultTypeContext`. Its `ResultType` text is
      /// null.
      /// </summary>
      protected override void OnCloseContext(nint userContextHandle) {
        if( this.ChildContexts.Count == 0 ) {
          ResultTypeContext child = new ResultTypeContext(this, "unknown");
          this.ChildContexts.Add(child);
          ((Fenmenia.PXI.Maestro.ResultWriter.IContext)child).CloseContext();
        }
        base.OnCloseContext(userContextHandle);
      }

      /// <summary>
      /// For the Value field, an error message is shown first, then a nonzero status code, then "No
      /// Result" when "valid" is "false".
      /// </summary>
      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.ResultName ) {
          string resultName = this.ContextName;
          if( resultName != null ) {
            return resultName;
          }
        }
        else if( field == ResultFields.Value ) {
          string errorString = GetMetaData("error");
          if( errorString != null ) {
            return errorString;
          }
          string status = this.GetMetaData("status");
          if( status != null && status != "0" ) {
            return "Error Code: " + status;
          }
          string valid = this.GetMetaData("valid");
          if( valid != null && valid == "false" ) {
            return "No Result";
          }
        }
        return base.GetText(field, index);
      }
    }

    public class ResultTypeContext : ContextBase {
      private TestPlanStructure.ResultDefinition resultDefinition;
      private ResultObject result;
      private string limitString;
      private Dictionary<int, Limits.LimitsResult> indexedLimitsResults = new Dictionary<int,Limits.LimitsResult>();
      private Dictionary<int, string> indexedLimitsStrings = new Dictionary<int,string>();

      public ResultTypeContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      /// <summary>
      /// Matching is case-insensitive. Any unrecognised name is treated as Live.
      /// </summary>
      public override Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t ResultType {
        get {
          switch( ContextName.ToLower() ) {
            case "live":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtLive;
            case "last":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtLast;
            case "alltrue":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtAllTrue;
            case "minhold":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtMinHold;
            case "maxhold":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtMaxHold;
            case "absminhold":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtAbsMinHold;
            case "absmaxhold":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtAbsMaxHold;
            case "average":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtAverage;
            case "stddev":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtStdDev;
            case "unknown":
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtUnknown;
            default:
              return Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtLive;
          }
        }
      }

      /// <summary>
      /// Value, Index and the per-index pass/fail fields build and cache `result` on first use.
      /// Fields not handled here fall back to the parent chain.
      /// </summary>
      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.ResultType ) {
          if( ResultType == Fenmenia.PXI.Maestro.UI.Common.afPt_ResultType_t.afPt_rtUnknown ) {
            return null;
          }
          return Fenmenia.PXI.Maestro.UI.Common.TypeConversion.ConvertTypeToDisplayString( ResultType );
        }
        else if( field == ResultFields.IterationCount ) {
          string val = GetMetaData( "count" );
          if( val != null ) {
            return val;
          }
        }
        else if( field == ResultFields.Value ) {
          if( result == null ) {
            result = BuildResult();
          }

          if( result == null ) {
            return "";
          }

          if( result.IsIndexedResult && index >= 0 ) {
            List<ResultObject.IndexedResultObject> indexedResults = result.IndexedResult;
            if( index < indexedResults.Count ) {
              return indexedResults[index].GetValueString();
            }
          }
          return result.ToString();
        }
        else if( field == ResultFields.PassFail ) {
          Limits.LimitsResult displayResult = LimitsResult;
          bool isIndexedResult = (result != null) && result.IsIndexedResult;
          if( isIndexedResult ) {
            if( index >= 0 && indexedLimitsResults.Count > 0 && indexedLimitsResults.ContainsKey(index) ) {
              displayResult = indexedLimitsResults[index];
            }
          }
            switch( displayResult ) {
              case Fenmenia.PXI.Maestro.UI.Limits.LimitsResult.NotChecked:
                break;
              case Fenmenia.PXI.Maestro.UI.Limits.LimitsResult.Pass:
                return "Pass";
              case Fenmenia.PXI.Maestro.UI.Limits.LimitsResult.Fail:
                return "Fail";
              case Fenmenia.PXI.Maestro.UI.Limits.LimitsResult.Error:
                return "Error";
            }
          return "";
        }
        else if( field == ResultFields.Limits ) {
          // A per-index limit string, when present, replaces the overall one.
          string localLimitString = this.limitString;
          if( index >= 0 && indexedLimitsStrings.Count > 0 && indexedLimitsStrings.ContainsKey(index) ) {
            localLimitString = indexedLimitsStrings[index];
          }
          if( localLimitString != null ) {
            return localLimitString;
          }
        }
        else if( field == ResultFields.Index ) {
          if( result == null ) {
            result = BuildResult();
          }

          if( result == null ) {
            return null;
          }
          if( result.IsIndexedResult ) {
            List<ResultObject.IndexedResultObject> indexedResults = result.IndexedResult;
            if( index < indexedResults.Count ) {
              return indexedResults[index].GetIndexString();
            }
          }
          return null;
        }
        return base.GetText(field, index);
      }

      /// <summary>
      /// A result that could not be built counts as an error.
      /// </summary>
      public override bool HasError {
        get {
          if( result == null ) {
            result = BuildResult();
          }
          return result == null || result.Error != null;
        }
      }

      /// <summary>
      /// Always at least 1, so a non-indexed or failed result still takes one row.
      /// </summary>
      public override int GetResultCount() {
        if( result == null ) {
          result = BuildResult();
        }

        if( result == null ) {
          return 1;
        }
        if( result.IsIndexedResult ) {
          return result.IndexedResult.Count;
        }
        return 1;
      }

      public override Limits.LimitsResult GetResultStatus(int index) {
        bool isIndexedResult = (result != null) && result.IsIndexedResult;
        if( isIndexedResult ) {
          if( index >= 0 && indexedLimitsResults.Count > 0 && indexedLimitsResults.ContainsKey(index) ) {
            return indexedLimitsResults[index];
          }
          return Limits.LimitsResult.NotChecked;
        }
        return LimitsResult;
      }

      /// <summary>
      /// Precedence is this context's "error", then the parent result's "error", then a nonzero
      /// "status", then the built value. Only the built value is stored in `result`; the error
      /// objects are made anew on each call.
      /// </summary>
      public ResultObject BuildResult() {
        if( result != null ) {
          return result;
        }
        string errorString = GetMetaData("error");
        if( errorString != null ) {
          return new ResultObject( null, errorString, resultDefinition );
        }
        errorString = ParentContext.GetMetaData("error");
        if( errorString != null ) {
          return new ResultObject( null, errorString, resultDefinition );
        }
        errorString = GetMetaData("status");
        if( errorString != null && errorString != "0" ) {
          return new ResultObject(null, "Error Code: " + errorString, resultDefinition);
        }
        string str;
        object value = BuildResultObject( out str );
        result = new ResultObject(value, str, resultDefinition);
        return result;
      }

      protected override void OnCloseContext(nint userContextHandle) {
        CalculatePassFail();
        base.OnCloseContext(userContextHandle);
      }

      /// <summary>
      /// This runs only once the result type and all of its children are closed. Values written to
      /// children after this context's own close are therefore included before `ResultAvailable` is
      /// raised.
      /// </summary>
      protected override void OnAllClosed() {
        // Don't send the result to the UI until all results are closed
        TestPlanStructure.ResultDefinition resultDefinition = this.FindResultDefinition();
        if( resultDefinition != null && resultDefinition.SuppressDisplay ) {
          return;
        }
        OnResultAvailable(this);
      }

      /// <summary>
      /// Needs both a result definition and a located `ResultTypeNode`; without either, no limit
      /// string or per-index status is set. Per-index status and limit text are taken from the
      /// `IndexedResultWrapper` elements of the built value, keyed by position.
      /// </summary>
      private void CalculatePassFail() {
        TestPlanStructure.ResultDefinition resultDefinition = FindResultDefinition();
        if( resultDefinition == null ) {
          return;
        }
        TestPlanManager testPlanManager = TestPlanManager.GetInstance();
        TestPlanNodeBase subNode;
        TestPlanNodeBase tpItem = testPlanManager.LocateNode(this, ResultSettings.ResultSearchOption.ResultType, out subNode);
        ResultTypeNode resultNode = subNode as ResultTypeNode;
        if( tpItem == null || resultNode == null ) {
          return;
        }
        limitString = ConstructLimitsString();
        string errorString = GetMetaData("error");
        if( errorString == null ) {
          errorString = ParentContext.GetMetaData("error");
        }
        ResultObject result = BuildResult();
        this.indexedLimitsResults.Clear();
        this.indexedLimitsStrings.Clear();

        object value = result.ResultValue;
        // check the indexed result, if it has one
        if( resultDefinition.Indexes != null && result.IsIndexedResult ) {
          List<ResultObject.IndexedResultObject> indexedResults = result.IndexedResult;
          for( int i = 0; i < indexedResults.Count; i++ ) {
            ResultObject.IndexedResultWrapper wrapper = ((System.Array)value).GetValue(i) as ResultObject.IndexedResultWrapper;
            if( wrapper != null ) {
              Fenmenia.PXI.Maestro.UI.Common.IndexedObjectBase aediObject = wrapper.Value;
              if( aediObject != null ) {
                // ignore a duplicate index
                try {
                  this.indexedLimitsResults.Add(i, wrapper.Status);
                }
                catch { }
                this.indexedLimitsStrings.Add(i, wrapper.LimitsString);
              }
            }
          }
          return;
        }
      }

      public TestPlanStructure.ResultDefinition ResultDefinition {
        get {
          return FindResultDefinition();
        }
      }
      /// <summary>
      /// The definition is cached once found. A missing result is not cached, so the lookup repeats
      /// on each call. The group type is read through the parent chain from the enclosing
      /// `TestGroupContext`, and the result is then matched by `ResultName`. An unparsable
      /// "customType" falls back to `CustomType.None`.
      /// </summary>
      private TestPlanStructure.ResultDefinition FindResultDefinition() {
        if( resultDefinition != null ) {
          return resultDefinition;
        }
        TestPlanStructure tps = TestPlanStructure.GetTestPlanStructure();

        string typeString = this.GetText( ResultFields.RawTestGroupType, -1 );
        if( typeString == null ) {
          return null;
        }

        string customTypeString = this.GetText( ResultFields.RawCustomTestGroupType, -1 );
        string customName = this.GetText( ResultFields.RawCustomTestGroupName, -1 );
        CustomType customType = CustomType.None;
        if( customTypeString != null && customTypeString != "" ) {
          try {
            customType = (CustomType)System.Enum.Parse(typeof(CustomType), customTypeString);
          }
          catch {
            // ignore
          }
        }
        TestPlanStructure.TestGroupDefinition tgd = tps.FindTestGroupDefinition(new TestGroupTypeName( typeString, customType, customName ));
        if( tgd == null ) {
          return null;
        }

        resultDefinition = null;
        string resultName = this.GetText( ResultFields.ResultName, -1 );
        foreach( TestPlanStructure.ResultDefinition rd in tgd.Results ) {
          if( rd.ResultName == resultName ) {
            resultDefinition = rd;
            break;
          }
        }
        return resultDefinition;
      }

      public override bool CanInspectValue(int index) {
        object o = GetEditableValue(index);
        return o != null;
      }

      public override void InspectValue(int index) {
        ResultDisplayWrapper wrapper = GetDisplayWrapper(index);
        if( wrapper != null ) {
          wrapper.Edit();
        }
      }

      /// <summary>
      /// Trace definitions convert to trace data and other arrays to array data. The name falls
      /// back to "Result" when empty.
      /// </summary>
      private ResultDisplayWrapper GetDisplayWrapper(int index) {
        object o = GetEditableValue(index);
        if( o == null ) {
          return null;
        }
        if( this.resultDefinition != null && this.resultDefinition.IsTrace ) {
          o = ResultDisplayWrapper.ConvertToTraceData(o);
        }
        else if( o.GetType().IsArray ) {
          o = ResultDisplayWrapper.ConvertToArrayData(o);
        }
        if( o == null ) {
          return null;
        }

        string name = GetText( ResultFields.ResultName, index);
        if( name == null || name.Length == 0 ) {
          name = "Result";
        }
        return new ResultDisplayWrapper( name, o );
      }

      /// <summary>
      /// Only arrays and struct values can be inspected or saved. Scalars and nulls give null,
      /// which makes `CanInspectValue` and `CanSaveAsCsv` false.
      /// </summary>
      private object GetEditableValue(int index) {
        if( result == null ) {
          result = BuildResult();
        }
        if( result == null ) {
          return null;
        }
        object o = null;
        if( result.IsIndexedResult && index >= 0 ) {
          List<ResultObject.IndexedResultObject> indexedResults = result.IndexedResult;
          if( index < indexedResults.Count ) {
            o = indexedResults[index].Value;
          }
        }
        else {
          o = result.ResultValue;
        }

        if( o == null ) {
          return null;
        }

        if( o.GetType().IsArray ) {
          return o;
        }
        if( ResultDisplayWrapper.IsStruct( o.GetType() ) ) {
          return o;
        }
        return null;
      }

      public override bool CanSaveAsCsv(int index) {
        object o = GetEditableValue(index);
        return o != null;
      }

      public override void SaveAsCsv(int index, string filename) {
        ResultDisplayWrapper wrapper = GetDisplayWrapper(index);
        if( wrapper != null ) {
          wrapper.SaveAsCsv( filename );
        }
      }

      /// <summary>
      /// Collection export is offered only for indexed results whose first element produces exactly
      /// one CSV row.
      /// </summary>
      public override bool CanSaveCollectionAsCsv() {
        if( result == null ) {
          result = BuildResult();
        }
        if( result.IsIndexedResult ) {
          if( CanSaveAsCsv(0) ) {
            ResultDisplayWrapper wrapper = GetDisplayWrapper(0);
            if( wrapper != null ) {
              return wrapper.GetNumCsvRows() == 1;
            }
          }
        }
        return false;
      }

      /// <summary>
      /// The header is written once, before the first row, with an "Index," column in front. Each
      /// row is then prefixed with its position. Any failure is reported in a message box and the
      /// writer is closed in every case.
      /// </summary>
      public override void SaveCollectionAsCsv(string filename) {
        StreamWriter writer = null;
        try{
          writer = new StreamWriter( filename );
          for( int i = 0; i < result.IndexedResult.Count; i++ ) {
            ResultDisplayWrapper wrapper = GetDisplayWrapper(i);
            if( wrapper != null ) {
              if( wrapper.HasCsvHeader() ) {
                if( i == 0 ) {
                  writer.Write( "Index," );
                  wrapper.WriteCsvHeader( writer );
                }
                writer.Write( i.ToString() + "," );
              }
              wrapper.WriteCsv( writer );
            }
          }
        }
        catch( System.Exception ex ) {
          System.Windows.Forms.MessageBox.Show(string.Format("Exception saving file: {0}", ex.Message));
        }
        finally {
          if( writer != null ) {
            writer.Close();
          }
        }
      }

      /// <summary>
      /// A trace that is not its own master is shown only as a reference trace. Uses the cached
      /// `resultDefinition`, so it returns false until `FindResultDefinition` has run.
      /// </summary>
      public override bool CanDisplayTrace(int index, bool isReferenceTrace) {
        if( resultDefinition == null ) {
          return false;
        }
        if( resultDefinition.IsTrace && !isReferenceTrace && (resultDefinition.MasterTraceResultDefinition != resultDefinition) ) {
          return false;
        }
        ResultDisplayWrapper wrapper = GetDisplayWrapper(index);
        return ( wrapper != null && wrapper.CanDisplayTrace );
      }

      public List<ScreenResultWriter.ResultTypeContext> GetReferenceTraceResults(int index) {
        if( resultDefinition != null ) {
          List<TestPlanStructure.ResultDefinition> associated = resultDefinition.ReferenceTraceResultDefinitions;
          if( associated != null && associated.Count > 0 ) {
            List<ScreenResultWriter.ResultTypeContext> retVal = new List<ScreenResultWriter.ResultTypeContext>();
            foreach( TestPlanStructure.ResultDefinition rd in associated ) {
              ScreenResultWriter.ResultTypeContext rtc = FindResultTypeContext(rd);
              if( rtc != null ) {
                if( rtc.resultDefinition != null ) {
                  if( rtc.CanDisplayTrace( index, true ) ) {
                    retVal.Add(rtc);
                  }
                }
              }
            }
            return retVal;
          }
        }
        return null;
      }

      public ScreenResultWriter.ResultTypeContext MasterTraceResults {
        get {
          if( resultDefinition != null ) {
            TestPlanStructure.ResultDefinition master = resultDefinition.MasterTraceResultDefinition;
            if( master != null ) {
              if( master == resultDefinition ) {
                return this;
              }
              return FindResultTypeContext(master);
            }
          }
          return null;
        }
      }

      /// <summary>
      /// The master comes first, then the associated traces without duplicates. Returns null rather
      /// than an empty list when nothing is found.
      /// </summary>
      public List<ScreenResultWriter.ResultTypeContext> AssociatedTraceResults {
        get {
          if( resultDefinition != null ) {
            List<ScreenResultWriter.ResultTypeContext> retVal = new List<ScreenResultWriter.ResultTypeContext>();
            TestPlanStructure.ResultDefinition master = resultDefinition.MasterTraceResultDefinition;
            if( master != null && master != resultDefinition ) {
              ScreenResultWriter.ResultTypeContext rtc = FindResultTypeContext(master);
              if( rtc != null ) {
                if( rtc.resultDefinition != null ) {
                  retVal.Add(rtc);
                }
              }
            }

            List<TestPlanStructure.ResultDefinition> associated = resultDefinition.AssociatedTraceResultDefinitions;
            if( associated != null && associated.Count > 0 ) {
              foreach( TestPlanStructure.ResultDefinition rd in associated ) {
                ScreenResultWriter.ResultTypeContext rtc = FindResultTypeContext(rd);
                if( rtc != null ) {
                  if( rtc.resultDefinition != null ) {
                    if( !retVal.Contains(rtc) ) {
                      retVal.Add(rtc);
                    }
                  }
                }
              }
            }
            if( retVal.Count > 0 ) {
              return retVal;
            }
          }
          return null;
        }
      }

      /// <summary>
      /// Looks among the results that share this result's parent, matching the result name to
      /// `definition.ResultName`. Only result types whose definition has already been resolved and
      /// cached are returned.
      /// </summary>
      public ScreenResultWriter.ResultTypeContext FindResultTypeContext(TestPlanStructure.ResultDefinition definition) {
        if( definition != null ) {
          foreach( ContextBase tgContext in ParentContext.ParentContext.ChildContexts ) {
            if( tgContext.ContextName == definition.ResultName ) {
              foreach( ContextBase child in tgContext.ChildContexts ) {
                ScreenResultWriter.ResultTypeContext resultTypeContext = child as ScreenResultWriter.ResultTypeContext;
                if( resultTypeContext != null ) {
                  if( resultTypeContext.resultDefinition != null ) {
                    return resultTypeContext;
                  }
                }
              }
            }
          }
        }
        return null;
      }

      public ResultDisplayWrapper.TraceEntry[] GetTracePoints(int index) {
        ResultDisplayWrapper wrapper = GetDisplayWrapper( index );
        if( wrapper != null && wrapper.CanDisplayTrace ) {
          return wrapper.GetTracePoints();
        }
        return null;
      }
    }

    class ValueContext : ContextBase {
      public ValueContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.Value ) {
          string errorString;
          object value = BuildResultObject(out errorString);
          if( errorString != null ) {
            return errorString;
          }
          if( value == null ) {
            return "";
          }
          return value.ToString();
        }
        return base.GetText(field, index);
      }
    }

    class ArrayContext : ContextBase {
      public ArrayContext(ContextBase parentContext, string contextName ) : base(parentContext, contextName) {
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.Value ) {
          string errorString;
          object value = BuildResultObject(out errorString);
          if( errorString != null ) {
            return errorString;
          }
          if( value == null ) {
            return "";
          }
          return value.ToString();
        }
        return base.GetText(field, index);
      }

      /// <summary>
      /// Uses the written array when there is one, otherwise one element per child context.
      /// </summary>
      public int ArraySize {
        get {
          System.Array array = this.Value as System.Array;
          if( array != null ) {
            return array.Length;
          }
          else {
            return this.ChildContexts.Count;
          }
        }
      }

      public object GetArrayElement( int index ) {
        System.Array array = this.Value as System.Array;
        if( array != null ) {
          return array.GetValue(index);
        }
        else {
          return this.ChildContexts[index].Value;
        }
      }

      public System.Array GetArray() {
        System.Array array = this.Value as System.Array;
        if( array != null ) {
          return array;
        }
        else {
          List<object> values = new List<object>();
          foreach( ContextBase child in ChildContexts ) {
            values.Add( child.Value );
          }
          return values.ToArray();
        }
      }

      public string GetArrayError() {
        return GetMetaData("error");
      }
    }

    class StructContext : ContextBase {
      public StructContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.Value ) {
          string errorString;
          object value = BuildResultObject(out errorString);
          if( errorString != null ) {
            return errorString;
          }
          if( value == null ) {
            return "";
          }
          return value.ToString();
        }
        return base.GetText(field, index);
      }

      /// <summary>
      /// Stops at the first member error. With no members the value is null.
      /// </summary>
      public override object BuildResultObject(out string errorString) {
        errorString = null;
        List<StructResultMember> list = new List<StructResultMember>();
        foreach( ContextBase child in ChildContexts ) {
          StructResultMember member = new StructResultMember( child.ContextName, child.BuildResultObject( out errorString ) );
          if( errorString != null ) {
            break;
          }
          list.Add(member);
        }
        object result = null;
        if( errorString == null && list.Count != 0 ) {
          result = new StructResult(list);
        }

        string index = GetMetaData("index");
        if( index != null ) {
          Limits.LimitsResult limitResult = GetLimitsResult();
          string limitsString = ConstructLimitsString();
          result = new IndexedResult(index, result, errorString, limitResult, limitsString );
          errorString = null;
        }
        return result;
      }
    }

    class TraceContext : ContextBase {
      public TraceContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.Value ) {
          string errorString;
          object value = BuildResultObject(out errorString);
          if( errorString != null ) {
            return errorString;
          }
          if( value == null ) {
            return "";
          }
          return value.ToString();
        }
        return base.GetText(field, index);
      }

      /// <summary>
      /// A trace is built only from exactly two array children, taken as x then y. The first array
      /// error found replaces any error on the trace itself.
      /// </summary>
      public override object BuildResultObject(out string errorString) {
        object result = null;
        errorString = GetMetaData("error");
        if( this.ChildContexts.Count == 2 ) {
          ArrayContext xContext = ChildContexts[0] as ArrayContext;
          ArrayContext yContext = ChildContexts[1] as ArrayContext;
          if( xContext != null && yContext != null ) {
            errorString = xContext.GetArrayError();
            if( errorString == null ) {
              errorString = yContext.GetArrayError();
              if( errorString == null ) {
                result = new TraceResult( xContext.GetArray(), yContext.GetArray() );
              }
            }
          }
        }
        string index = GetMetaData("index");
        if( index != null ) {
          Limits.LimitsResult limitResult = GetLimitsResult();
          string limitsString = ConstructLimitsString();
          result = new IndexedResult(index, result, errorString, limitResult, limitsString );
          errorString = null;
        }

        return result;
      }
    }

    public class DutContext : ContextBase {
      ScreenResultWriter screenResultWriter;
      int dutIndex;
      int currentIteration;
      int totalNumIterations;
      bool complete;
      int currentResultSetId;
      int currentResultSetIndex;

      /// <summary>
      /// `dutIndex` is stored after mapping through the DUT list given to `StartExecution`.
      /// </summary>
      public DutContext(int dutIndex, ScreenResultWriter screenResultWriter) : base(null, null) {
        this.dutIndex = screenResultWriter.GetRealDutIndexFromMaestroIndex(dutIndex);
        this.screenResultWriter = screenResultWriter;
        this.currentIteration = this.screenResultWriter.CurrentIteration;
        this.totalNumIterations = this.screenResultWriter.TotalNumIterations;
        // The result set is requested with the index as passed in, not the mapped `this.dutIndex`.
        // `resultSetMap` is therefore keyed by that passed-in index.
        this.currentResultSetId = this.screenResultWriter.GetNextResultSet(dutIndex, out currentResultSetIndex);
        this.screenResultWriter.OnNewDutContext(this);
      }

      /// <summary>
      /// The value is stored under the original name. Only the notification renames "details" to
      /// "dutDetails".
      /// </summary>
      protected override void WriteMetaData(string name, string value) {
        base.WriteMetaData(name, value);
        if( name == "details" ) {
          name = "dutDetails";
        }
        OnDutInformationAvailable(name, value);
      }

      public override string GetText(ResultFields field, int index) {
        if( field == ResultFields.CurrentLoopCount ) {
          return currentIteration.ToString();
        }
        else if( field == ResultFields.CurrentResultSetID ) {
          return currentResultSetId.ToString();
        }
        return base.GetText(field, index);
      }

      public void OnDutInformationAvailable(string name, string value) {
        screenResultWriter.OnDutInformationAvailable( this, name, value );
      }

      public override DutContext Dut {
        get {
          return this;
        }
      }

      public bool DutExecutionError {
        get {
          string status = GetMetaData("status");
          if( status != null && status != "0" ) {
            return true;
          }
          return false;
        }
      }

      /// <summary>
      /// Missing or unparsable "status" reads as 0.
      /// </summary>
      public int DutStatus {
        get {
          string status = GetMetaData("status");
          if( status != null ) {
            int retValue = 0;
            if( int.TryParse(status, out retValue) ) {
              return retValue;
            }
          }
          return 0;
        }
        set {
          WriteMetaData("status", value.ToString());
        }
      }

      public int CurrentLoopCount {
        get {
          return currentIteration;
        }
      }

      public int DutIndex {
        get {
          return dutIndex;
        }
      }

      public int TotalNumIterations {
        get {
          return totalNumIterations;
        }
      }

      public int CurrentResultSet {
        get {
          return currentResultSetId;
        }
      }

      public int CurrentResultSetIndex {
        get {
          return currentResultSetIndex;
        }
      }

      public int RetryCount {
        get {
          string str = GetMetaData("retryCount");
          int count;
          if( str != null && int.TryParse(str, out count) ) {
            return count;
          }
          return 0;
        }
      }

      public override ScreenResultWriter ScreenResultWriter {
        get {
          return screenResultWriter;
        }
      }

      protected override void OnResultAvailable(ResultTypeContext result) {
        screenResultWriter.OnResultAvailable(result);
      }

      protected override void OnTestGroupStarted(TestGroupContext testGroup) {
        screenResultWriter.OnTestGroupStarted(testGroup);
      }

      protected override void OnTestGroupFinished(TestGroupContext testGroup) {
        screenResultWriter.OnTestGroupFinished(testGroup);
      }

      protected override void OnTestPointStarted(TestPointContext testPoint) {
        screenResultWriter.OnTestPointStarted(testPoint);
      }

      protected override void OnTestPointFinished(TestPointContext testPoint) {
        screenResultWriter.OnTestPointFinished(testPoint);
      }

      protected override void OnCloseContext(nint userContextHandle) {
        base.OnCloseContext(userContextHandle);

        Dictionary<int, Dictionary<string, string>> userPropertyValues = screenResultWriter.UserPropertyValues;
        // Locks the same dictionary that `SetExecutionPropertyValues` writes under lock.
        lock( userPropertyValues ) {
          if( userPropertyValues != null && userPropertyValues.ContainsKey(dutIndex) ) {
            Dictionary<string, string> propertyValues = userPropertyValues[dutIndex];
            if( propertyValues != null ) {
              foreach( KeyValuePair<string, string> pair in propertyValues ) {
                screenResultWriter.dotNetResultWriter.WriteMetaData( userContextHandle, pair.Key, pair.Value );
              }
            }
          }
        }

        char propertyDesc = System.Convert.ToChar(12);
        string testPlanVersion = screenResultWriter.TestPlanVersion;
        if( testPlanVersion != null && testPlanVersion.Length > 0 ) {
          screenResultWriter.dotNetResultWriter.WriteMetaData( userContextHandle, propertyDesc + "testPlanVersion", testPlanVersion );
        }
        complete = true;
        screenResultWriter.OnCloseDutContext(this);
      }

      /// <summary>
      /// Each flag controls whether its matching value is applied.
      /// </summary>
      protected override void OnUpdateStatus(bool updateErrorCode, int dutErrorCode, bool updateResultStatus, Fenmenia.PXI.Maestro.ResultWriter.afPtResultWriter_ResultStatus_t resultStatus) {
        if( updateErrorCode ) {
          DutStatus = dutErrorCode;
        }
        if( updateResultStatus ) {
          SetLimitsResult((Limits.LimitsResult)resultStatus);
        }
      }

      public bool Complete {
        get {
          return complete;
        }
      }
    }

    /// <summary>
    /// Metadata is forwarded as DUT information only when this context is a direct child of a
    /// `DutContext`.
    /// </summary>
    public class UserContext : ContextBase {
      public UserContext(ContextBase parentContext, string contextName) : base(parentContext, contextName) {
      }

      protected override void WriteMetaData(string name, string value) {
        base.WriteMetaData(name, value);
        DutContext dut = this.ParentContext as DutContext;
        if( dut != null ) {
          dut.OnDutInformationAvailable(name, value);
        }
      }
    }
  }
}
