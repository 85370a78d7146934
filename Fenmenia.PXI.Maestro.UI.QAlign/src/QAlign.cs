/*
 * Declares a family of structs that each pair one UInt32 index with an array payload, either
 * double[] or UInt16[], and expose both through typed properties and through the untyped Index and
 * Value members of IndexedObject. Generic code can therefore read or set any of them alike, while
 * typed code uses the named properties over the same fields. Text conversion is handed to
 * StructHelper: ToString formats a struct, and the static Parse overloads rebuild one from a
 * string, with the one-argument form passing a null default index. The IndexedObjectType attribute
 * on each struct names the same index and value types that its interface members cast to. The last
 * struct instead pairs an index with two double arrays as X and Y axes through IndexedTrace and
 * declares no Parse.
 */
using System;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.QAlign
{
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Gsm_EdgePreDist_PowerLevelsIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Backing store for the index. It is 0 in a default struct, and it is the same field that
        /// IndexedObject.Index reads and writes, so changes made through either path agree.
        /// </summary>
        private UInt32 channelIndex;
        /// <summary>
        /// The Category attribute puts ChannelIndex under an "Index" heading for any component that
        /// groups properties by CategoryAttribute, such as a property grid. The value property is
        /// tagged "Value" the same way.
        /// </summary>
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Holds the caller's array reference, not a copy, and is null in a default struct. Copies
        /// of the struct share this array, so an element edited through one copy shows in every
        /// copy.
        /// </summary>
        private double[] gsm_EdgePreDist_PowerLevels;
        [Category("Value")]
        public double[] Gsm_EdgePreDist_PowerLevels { get { return gsm_EdgePreDist_PowerLevels; } set { gsm_EdgePreDist_PowerLevels = value; } }

        /// <summary>
        /// Delegates formatting to StructHelper, passing this struct with both its index and its
        /// value. Every indexed object in the file routes through this same helper method.
        /// </summary>
        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        /// <summary>
        /// Shorthand that passes null as defaultIndexValue, so any default-index handling is
        /// whatever StructHelper does with null.
        /// </summary>
        public static Gsm_EdgePreDist_PowerLevelsIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        /// <summary>
        /// The helper receives this struct's own Type so it knows what to build. The explicit cast
        /// then turns the returned result into this struct, and a result that is null or of another
        /// type makes the cast throw instead of yielding a default struct.
        /// </summary>
        public static Gsm_EdgePreDist_PowerLevelsIndexedObject Parse(string s, string defaultIndexValue) {
            return (Gsm_EdgePreDist_PowerLevelsIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_EdgePreDist_PowerLevelsIndexedObject), defaultIndexValue);	
        }
        /// <summary>
        /// An explicit implementation, reachable only through an IndexedObject reference, and the
        /// getter boxes the UInt32. Reaching it through the interface needs a boxed struct, so
        /// setting Index that way changes the box, not a struct held in a local variable.
        /// </summary>
        object IndexedObject.Index {
            get { return channelIndex; }
            // Unboxing needs an exact UInt32. A boxed int such as 5 throws InvalidCastException,
            // so callers must pass 5u, and a null value throws NullReferenceException.
            set { channelIndex = (UInt32)value; }
        }
        /// <summary>
        /// Returns the same array reference as the typed property, so generic code and typed code
        /// work on one shared array.
        /// </summary>
        object IndexedObject.Value {
            get { return gsm_EdgePreDist_PowerLevels; }
            // A reference cast, so null is accepted and clears the value. An array of another
            // element type, such as float[], throws InvalidCastException.
            set { gsm_EdgePreDist_PowerLevels = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Gsm_EdgePreDist_PhaseValuesIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Same role as the index field above: it starts at 0 and is the field behind
        /// IndexedObject.Index.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Stored by reference, so struct copies alias the same array, and null until assigned.
        /// </summary>
        private double[] gsm_EdgePreDist_PhaseValues;
        [Category("Value")]
        public double[] Gsm_EdgePreDist_PhaseValues { get { return gsm_EdgePreDist_PhaseValues; } set { gsm_EdgePreDist_PhaseValues = value; } }

        /// <summary>
        /// Same helper call as every indexed object here, so this struct's text form follows the
        /// helper's rules.
        /// </summary>
        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Gsm_EdgePreDist_PhaseValuesIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        /// <summary>
        /// Same build-then-cast path as the other Parse overloads; the Type argument must name this
        /// struct or the cast fails.
        /// </summary>
        public static Gsm_EdgePreDist_PhaseValuesIndexedObject Parse(string s, string defaultIndexValue) {
            return (Gsm_EdgePreDist_PhaseValuesIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_EdgePreDist_PhaseValuesIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Accepts only a boxed UInt32; boxed int, long or null values throw on unboxing.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return gsm_EdgePreDist_PhaseValues; }
            // Null passes the cast; any non-double[] array throws InvalidCastException.
            set { gsm_EdgePreDist_PhaseValues = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Gsm_ExtPolarTx_PowerLevelsIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 by default and shared with the Index interface member.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Reference to the caller's double array; editing its elements afterwards changes what
        /// this struct reports.
        /// </summary>
        private double[] gsm_ExtPolarTx_PowerLevels;
        [Category("Value")]
        public double[] Gsm_ExtPolarTx_PowerLevels { get { return gsm_ExtPolarTx_PowerLevels; } set { gsm_ExtPolarTx_PowerLevels = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        /// <summary>
        /// Passes a null default index, exactly like the other one-argument overloads.
        /// </summary>
        public static Gsm_ExtPolarTx_PowerLevelsIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Gsm_ExtPolarTx_PowerLevelsIndexedObject Parse(string s, string defaultIndexValue) {
            return (Gsm_ExtPolarTx_PowerLevelsIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_ExtPolarTx_PowerLevelsIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Exact-type unboxing: only a boxed UInt32 is accepted.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return gsm_ExtPolarTx_PowerLevels; }
            // Reference cast, so only double[] or null is accepted.
            set { gsm_ExtPolarTx_PowerLevels = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Gsm_ExtPolarTx_PhaseValuesIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 in a default struct.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Null in a default struct and shared by every copy once assigned.
        /// </summary>
        private double[] gsm_ExtPolarTx_PhaseValues;
        [Category("Value")]
        public double[] Gsm_ExtPolarTx_PhaseValues { get { return gsm_ExtPolarTx_PhaseValues; } set { gsm_ExtPolarTx_PhaseValues = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Gsm_ExtPolarTx_PhaseValuesIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Gsm_ExtPolarTx_PhaseValuesIndexedObject Parse(string s, string defaultIndexValue) {
            // The returned object must be this exact struct type, or the cast throws.
            return (Gsm_ExtPolarTx_PhaseValuesIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_ExtPolarTx_PhaseValuesIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // A boxed int or long throws here even when its value fits in UInt32.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return gsm_ExtPolarTx_PhaseValues; }
            set { gsm_ExtPolarTx_PhaseValues = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct WCdma_TxLin_HDetValuesIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Although named for a PA range rather than a channel, IndexedObject.Index maps to it just
        /// as the channel fields do elsewhere. Generic code therefore sees a plain Index and need
        /// not know which name lies behind it.
        /// </summary>
        private UInt32 paRangeIndex;
        [Category("Index")]
        public UInt32 PaRangeIndex { get { return paRangeIndex; } set { paRangeIndex = value; } }
        /// <summary>
        /// The element type is UInt16, the same type named second in the IndexedObjectType
        /// attribute and in the Value setter's cast. Each element holds 0 to 65535.
        /// </summary>
        private UInt16[] wCdma_TxLin_HDetValues;
        [Category("Value")]
        public UInt16[] WCdma_TxLin_HDetValues { get { return wCdma_TxLin_HDetValues; } set { wCdma_TxLin_HDetValues = value; } }

        /// <summary>
        /// Formats through the same helper as the double-valued structs; only the array element
        /// type differs.
        /// </summary>
        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_TxLin_HDetValuesIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static WCdma_TxLin_HDetValuesIndexedObject Parse(string s, string defaultIndexValue) {
            // Builds this struct from text by its own Type, then casts, as in the other overloads.
            return (WCdma_TxLin_HDetValuesIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_TxLin_HDetValuesIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return paRangeIndex; }
            // Must be a boxed UInt32; any other boxed numeric type throws.
            set { paRangeIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return wCdma_TxLin_HDetValues; }
            // Only a UInt16[] or null passes. A double[] holding the same numbers throws
            // InvalidCastException, because arrays are not converted element by element.
            set { wCdma_TxLin_HDetValues = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct WCdma_TxLin_StepPowersIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// PA range index, exposed to generic code as IndexedObject.Index.
        /// </summary>
        private UInt32 paRangeIndex;
        [Category("Index")]
        public UInt32 PaRangeIndex { get { return paRangeIndex; } set { paRangeIndex = value; } }
        /// <summary>
        /// Holds doubles, unlike the UInt16 arrays of the neighbouring HDet struct, so its Value
        /// cast differs accordingly.
        /// </summary>
        private double[] wCdma_TxLin_StepPowers;
        [Category("Value")]
        public double[] WCdma_TxLin_StepPowers { get { return wCdma_TxLin_StepPowers; } set { wCdma_TxLin_StepPowers = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_TxLin_StepPowersIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static WCdma_TxLin_StepPowersIndexedObject Parse(string s, string defaultIndexValue) {
            // Same build-then-cast path; a mismatched result throws.
            return (WCdma_TxLin_StepPowersIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_TxLin_StepPowersIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return paRangeIndex; }
            // Exact UInt32 unboxing is required.
            set { paRangeIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return wCdma_TxLin_StepPowers; }
            // Reference cast to double[]; null is allowed.
            set { wCdma_TxLin_StepPowers = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct WCdma_CompTxRx_SegPowersIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 by default.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Stored by reference; a default struct leaves it null.
        /// </summary>
        private double[] wCdma_CompTxRx_SegPowers;
        [Category("Value")]
        public double[] WCdma_CompTxRx_SegPowers { get { return wCdma_CompTxRx_SegPowers; } set { wCdma_CompTxRx_SegPowers = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_CompTxRx_SegPowersIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static WCdma_CompTxRx_SegPowersIndexedObject Parse(string s, string defaultIndexValue) {
            // Casts the helper's result to this struct, throwing if it is anything else.
            return (WCdma_CompTxRx_SegPowersIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_CompTxRx_SegPowersIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Throws on any box that is not a UInt32.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return wCdma_CompTxRx_SegPowers; }
            // Accepts double[] or null only.
            set { wCdma_CompTxRx_SegPowers = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct WCdma_CompTxRx_RssiIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index shared with IndexedObject.Index.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// UInt16 elements, so each holds 0 to 65535, matching the attribute's value type.
        /// </summary>
        private UInt16[] wCdma_CompTxRx_Rssi;
        [Category("Value")]
        public UInt16[] WCdma_CompTxRx_Rssi { get { return wCdma_CompTxRx_Rssi; } set { wCdma_CompTxRx_Rssi = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_CompTxRx_RssiIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static WCdma_CompTxRx_RssiIndexedObject Parse(string s, string defaultIndexValue) {
            // Same conversion path as every Parse overload here.
            return (WCdma_CompTxRx_RssiIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_CompTxRx_RssiIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Exact UInt32 unboxing.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return wCdma_CompTxRx_Rssi; }
            // Accepts UInt16[] or null; other array types throw InvalidCastException.
            set { wCdma_CompTxRx_Rssi = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct WCdma_CompTxRx_HDetIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 in a default struct.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// UInt16 array held by reference and shared across struct copies.
        /// </summary>
        private UInt16[] wCdma_CompTxRx_HDet;
        [Category("Value")]
        public UInt16[] WCdma_CompTxRx_HDet { get { return wCdma_CompTxRx_HDet; } set { wCdma_CompTxRx_HDet = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_CompTxRx_HDetIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static WCdma_CompTxRx_HDetIndexedObject Parse(string s, string defaultIndexValue) {
            // The result must be this exact struct type, or the cast throws.
            return (WCdma_CompTxRx_HDetIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_CompTxRx_HDetIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Only a boxed UInt32 is accepted.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return wCdma_CompTxRx_HDet; }
            // Reference cast to UInt16[]; null passes.
            set { wCdma_CompTxRx_HDet = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct Lte_TxLin_HDetValuesIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// PA range index, reached by generic code through IndexedObject.Index.
        /// </summary>
        private UInt32 paRangeIndex;
        [Category("Index")]
        public UInt32 PaRangeIndex { get { return paRangeIndex; } set { paRangeIndex = value; } }
        /// <summary>
        /// UInt16 array stored by reference; null until assigned.
        /// </summary>
        private UInt16[] lte_TxLin_HDetValues;
        [Category("Value")]
        public UInt16[] Lte_TxLin_HDetValues { get { return lte_TxLin_HDetValues; } set { lte_TxLin_HDetValues = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_TxLin_HDetValuesIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_TxLin_HDetValuesIndexedObject Parse(string s, string defaultIndexValue) {
            // Same build-then-cast path as the other overloads.
            return (Lte_TxLin_HDetValuesIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_TxLin_HDetValuesIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return paRangeIndex; }
            // Exact UInt32 unboxing.
            set { paRangeIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_TxLin_HDetValues; }
            // Accepts UInt16[] or null only.
            set { lte_TxLin_HDetValues = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct Lte_TxLin_LpmHDetValuesIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// PA range index, 0 by default.
        /// </summary>
        private UInt32 paRangeIndex;
        [Category("Index")]
        public UInt32 PaRangeIndex { get { return paRangeIndex; } set { paRangeIndex = value; } }
        /// <summary>
        /// A separate UInt16 array from the one in the struct above, so each is set on its own.
        /// </summary>
        private UInt16[] lte_TxLin_LpmHDetValues;
        [Category("Value")]
        public UInt16[] Lte_TxLin_LpmHDetValues { get { return lte_TxLin_LpmHDetValues; } set { lte_TxLin_LpmHDetValues = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_TxLin_LpmHDetValuesIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_TxLin_LpmHDetValuesIndexedObject Parse(string s, string defaultIndexValue) {
            // Casts the helper's result; a mismatched type throws.
            return (Lte_TxLin_LpmHDetValuesIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_TxLin_LpmHDetValuesIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return paRangeIndex; }
            // A boxed int or null throws here.
            set { paRangeIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_TxLin_LpmHDetValues; }
            // Reference cast to UInt16[].
            set { lte_TxLin_LpmHDetValues = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Lte_TxLin_StepPowersIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// PA range index shared with the interface member.
        /// </summary>
        private UInt32 paRangeIndex;
        [Category("Index")]
        public UInt32 PaRangeIndex { get { return paRangeIndex; } set { paRangeIndex = value; } }
        /// <summary>
        /// Double array held by reference.
        /// </summary>
        private double[] lte_TxLin_StepPowers;
        [Category("Value")]
        public double[] Lte_TxLin_StepPowers { get { return lte_TxLin_StepPowers; } set { lte_TxLin_StepPowers = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_TxLin_StepPowersIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_TxLin_StepPowersIndexedObject Parse(string s, string defaultIndexValue) {
            // Same conversion path as every Parse overload.
            return (Lte_TxLin_StepPowersIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_TxLin_StepPowersIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return paRangeIndex; }
            // Exact UInt32 unboxing.
            set { paRangeIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_TxLin_StepPowers; }
            // Accepts double[] or null.
            set { lte_TxLin_StepPowers = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(double[]))]
    public struct Lte_CompTxRx_SegPowersIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 in a default struct.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// Double array stored by reference and shared by copies.
        /// </summary>
        private double[] lte_CompTxRx_SegPowers;
        [Category("Value")]
        public double[] Lte_CompTxRx_SegPowers { get { return lte_CompTxRx_SegPowers; } set { lte_CompTxRx_SegPowers = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_CompTxRx_SegPowersIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_CompTxRx_SegPowersIndexedObject Parse(string s, string defaultIndexValue) {
            // The result must be this struct type or the cast throws.
            return (Lte_CompTxRx_SegPowersIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_CompTxRx_SegPowersIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Only a boxed UInt32 is accepted.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_CompTxRx_SegPowers; }
            // Reference cast to double[]; null passes.
            set { lte_CompTxRx_SegPowers = (double[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct Lte_CompTxRx_RssiIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index exposed as IndexedObject.Index.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// UInt16 elements, each 0 to 65535.
        /// </summary>
        private UInt16[] lte_CompTxRx_Rssi;
        [Category("Value")]
        public UInt16[] Lte_CompTxRx_Rssi { get { return lte_CompTxRx_Rssi; } set { lte_CompTxRx_Rssi = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_CompTxRx_RssiIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_CompTxRx_RssiIndexedObject Parse(string s, string defaultIndexValue) {
            // Same build-then-cast path.
            return (Lte_CompTxRx_RssiIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_CompTxRx_RssiIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // Exact UInt32 unboxing.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_CompTxRx_Rssi; }
            // Accepts UInt16[] or null only.
            set { lte_CompTxRx_Rssi = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index and data value.
    /// </summary>
    [IndexedObjectType(typeof(UInt32), typeof(UInt16[]))]
    public struct Lte_CompTxRx_HDetIndexedObject: IndexedObject, IndexedObjectBase
    {
        /// <summary>
        /// Channel index, 0 by default.
        /// </summary>
        private UInt32 channelIndex;
        [Category("Index")]
        public UInt32 ChannelIndex { get { return channelIndex; } set { channelIndex = value; } }
        /// <summary>
        /// UInt16 array held by reference.
        /// </summary>
        private UInt16[] lte_CompTxRx_HDet;
        [Category("Value")]
        public UInt16[] Lte_CompTxRx_HDet { get { return lte_CompTxRx_HDet; } set { lte_CompTxRx_HDet = value; } }

        public override string ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_CompTxRx_HDetIndexedObject Parse(string s) {
            return Parse(s, null);
        }

        public static Lte_CompTxRx_HDetIndexedObject Parse(string s, string defaultIndexValue) {
            // Casts the helper's result, throwing on a mismatch.
            return (Lte_CompTxRx_HDetIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_CompTxRx_HDetIndexedObject), defaultIndexValue);	
        }
        object IndexedObject.Index {
            get { return channelIndex; }
            // A boxed int or long throws even for small values.
            set { channelIndex = (UInt32)value; }
        }
        object IndexedObject.Value {
            get { return lte_CompTxRx_HDet; }
            // Reference cast to UInt16[]; other array types throw.
            set { lte_CompTxRx_HDet = (UInt16[])value; }
        }
    }
    /// <summary>
    ///  A data strucutre that can store an index, xase and yaxis data traces.
    /// </summary>
    public struct Gsm_Delay_OrfsResultsIndexedTrace: IndexedTrace, IndexedTraceBase
    {
        /// <summary>
        /// Path delay index, 0 by default and shared with IndexedTrace.Index.
        /// </summary>
        private UInt32 pathDelayIndex;
        [Category("Index")]
        public UInt32 PathDelayIndex { get { return pathDelayIndex; } set { pathDelayIndex = value; } }
        /// <summary>
        /// X values of the trace, held by reference. They are stored apart from yAxis, so nothing
        /// here ties the two array lengths together.
        /// </summary>
        private double[] xAxis;
        [Category("Value")]
        public double[] XAxis { get { return xAxis; } set { xAxis = value; } }
        /// <summary>
        /// Y values, null in a default struct and aliased by every copy once set.
        /// </summary>
        private double[] yAxis;
        [Category("Value")]
        public double[] YAxis { get { return yAxis; } set { yAxis = value; } }

        /// <summary>
        /// Uses the trace helper rather than the indexed-struct one, because this type implements
        /// IndexedTrace. This struct declares no Parse to convert back.
        /// </summary>
        public override string ToString() {
            return StructHelper.ConvertIndexedTraceToString(this);
        }

        /// <summary>
        /// The same exact-UInt32 unboxing rule as the indexed objects applies, so a boxed int
        /// throws InvalidCastException.
        /// </summary>
        object IndexedTrace.Index {
            get { return pathDelayIndex; }
            set { pathDelayIndex = (UInt32)value; }
        }
        /// <summary>
        /// Already typed double[] in the interface, so unlike Index no cast is needed. It reads the
        /// same field as the public XAxis property.
        /// </summary>
        double[] IndexedTrace.XAxis {
            get { return xAxis; }
            set { xAxis = value; }
        }
        /// <summary>
        /// Shares yAxis with the public YAxis property, so a set through either is seen by both.
        /// </summary>
        double[] IndexedTrace.YAxis {
            get { return yAxis; }
            set { yAxis = value; }
        }
    }
}
