// Fenmenia.PXI.Maestro.UI.QAlign structure file

using System;
using System.Resources;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.QAlign
{
		/// <summary>
		/// Plain value type with pass-through properties and no initialization guard, so
		/// default(T), new T() and array elements start with every field zero-filled.
		/// ExpandableObjectConverter lets a property grid expand it into its five properties, and
		/// the Editor attribute registers ObjectEditor from the Common library as its UITypeEditor.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_WCdmaTxLinPaRangeSettings_t1 : System.ICloneable
		{
			private double pdmStartPower;
			private AFBOOL hDetRequired;
			private UInt16 paRange;
			private UInt16 pdmStart;
			private UInt16 pdmStep;

			public double PdmStartPower 
			{
				set { this.pdmStartPower = value; }
				get { return this.pdmStartPower; }
			}
			public AFBOOL HDetRequired 
			{
				set { this.hDetRequired = value; }
				get { return this.hDetRequired; }
			}
			public UInt16 PaRange 
			{
				set { this.paRange = value; }
				get { return this.paRange; }
			}
			public UInt16 PdmStart 
			{
				set { this.pdmStart = value; }
				get { return this.pdmStart; }
			}
			public UInt16 PdmStep 
			{
				set { this.pdmStep = value; }
				get { return this.pdmStep; }
			}

			/// <summary>
			/// ToString and Parse both route through StructHelper, so the text form is whatever
			/// that helper produces and accepts; changing one side alone can break the round trip.
			/// </summary>
			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_WCdmaTxLinPaRangeSettings_t1 Parse(string s)
			{
				// ConvertStringToStruct returns object and the cast unboxes it: a null return
				// throws NullReferenceException and a boxed value of another type throws
				// InvalidCastException.
				afPtQAlign_WCdmaTxLinPaRangeSettings_t1 result = (afPtQAlign_WCdmaTxLinPaRangeSettings_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_WCdmaTxLinPaRangeSettings_t1));
				return result;
			}

			/// <summary>
			/// Explicit ICloneable implementation, reachable only through an ICloneable reference;
			/// MemberwiseClone on a struct works on a boxed copy of this, so the caller receives
			/// another boxed copy holding the same field values.
			/// </summary>
			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of the _t1 struct with the same five fields. default(T), new T() and array
		/// elements leave initGuard null, so every property accessor, Reset, ToString, Parse and
		/// Clone calls EnsureInitDone first, filling in defaults the first time the instance is
		/// touched.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_WCdmaTxLinPaRangeSettings_t : System.ICloneable
		{
			/// <summary>
			/// Only its nullness matters: null means the defaults have not been applied yet.
			/// Serializers that honour NonSerialized leave it out.
			/// </summary>
			[NonSerialized]
			private object initGuard;
			private double pdmStartPower;
			private AFBOOL hDetRequired;
			private UInt16 paRange;
			private UInt16 pdmStart;
			private UInt16 pdmStep;

			/// <summary>
			/// The bool argument is never read; it provides a constructor that, unlike default(T),
			/// applies the defaults and sets initGuard so accessors skip re-initialization.
			/// </summary>
			public afPtQAlign_WCdmaTxLinPaRangeSettings_t(bool ignored)
			{
				this.pdmStartPower = Convert.ToDouble(0.0);
				this.hDetRequired = AFBOOL.False;
				this.paRange = Convert.ToUInt16(0);
				this.pdmStart = Convert.ToUInt16(0);
				this.pdmStep = Convert.ToUInt16(0);
				this.initGuard = new object();
			}

			/// <summary>
			/// Writes the defaults and allocates a guard only while obj.initGuard is null, so after
			/// the first call it does nothing until Reset clears the guard. Passing obj by ref
			/// makes the writes land in the caller's variable; when an accessor runs on a defensive
			/// copy, such as a struct read from a readonly field, only that copy is initialized.
			/// </summary>
			private static void EnsureInitDone(ref afPtQAlign_WCdmaTxLinPaRangeSettings_t obj)
			{
				if (obj.initGuard==null)
				{
					obj.pdmStartPower = Convert.ToDouble(0.0);
					obj.hDetRequired = AFBOOL.False;
					obj.paRange = Convert.ToUInt16(0);
					obj.pdmStart = Convert.ToUInt16(0);
					obj.pdmStep = Convert.ToUInt16(0);
					obj.initGuard = new object();
				}
			}

			public double PdmStartPower 
			{
				// Initialization must come before the store: if the guard were still null
				// afterwards, EnsureInitDone would overwrite the value just written with 0.0.
				set { EnsureInitDone(ref this); this.pdmStartPower = value; }
				// A getter can mutate this: the first read of a default instance sets the guard
				// and writes every field.
				get { EnsureInitDone(ref this); return this.pdmStartPower; }
			}
			public AFBOOL HDetRequired 
			{
				set { EnsureInitDone(ref this); this.hDetRequired = value; }
				get { EnsureInitDone(ref this); return this.hDetRequired; }
			}
			public UInt16 PaRange 
			{
				set { EnsureInitDone(ref this); this.paRange = value; }
				get { EnsureInitDone(ref this); return this.paRange; }
			}
			public UInt16 PdmStart 
			{
				set { EnsureInitDone(ref this); this.pdmStart = value; }
				get { EnsureInitDone(ref this); return this.pdmStart; }
			}
			public UInt16 PdmStep 
			{
				set { EnsureInitDone(ref this); this.pdmStep = value; }
				get { EnsureInitDone(ref this); return this.pdmStep; }
			}

			/// <summary>
			/// Nulling the guard forces EnsureInitDone to run again, rewriting all five fields to
			/// their defaults and allocating a new guard, so current values are discarded.
			/// </summary>
			public void Reset()
			{
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				// Initialize before handing this to StructHelper so it never converts an unguarded
				// default(T) state.
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_WCdmaTxLinPaRangeSettings_t Parse(string s)
			{
				afPtQAlign_WCdmaTxLinPaRangeSettings_t result = (afPtQAlign_WCdmaTxLinPaRangeSettings_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_WCdmaTxLinPaRangeSettings_t));
				// Leaves the parsed value untouched when the helper returned it with initGuard
				// set; when the guard came back null, every field is replaced by its default
				// before return.
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				// Initialize first so the boxed copy carries a guard. Both copies then reference
				// the same guard object, and since only its nullness is ever tested, each behaves
				// as initialized independently.
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded Lte counterpart of the WCdma _t1 struct, with gain-index fields and an extra
		/// UInt16 interval; every field is zero in default(T).
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_LteTxLinPaRangeSettings_t1 : System.ICloneable
		{
			private double gainIndexStartPower;
			private AFBOOL hDetRequired;
			private UInt16 paRange;
			private UInt16 gainIndexStart;
			private UInt16 gainIndexStep;
			private UInt16 timeInterval_ms;

			public double GainIndexStartPower 
			{
				set { this.gainIndexStartPower = value; }
				get { return this.gainIndexStartPower; }
			}
			public AFBOOL HDetRequired 
			{
				set { this.hDetRequired = value; }
				get { return this.hDetRequired; }
			}
			public UInt16 PaRange 
			{
				set { this.paRange = value; }
				get { return this.paRange; }
			}
			public UInt16 GainIndexStart 
			{
				set { this.gainIndexStart = value; }
				get { return this.gainIndexStart; }
			}
			public UInt16 GainIndexStep 
			{
				set { this.gainIndexStep = value; }
				get { return this.gainIndexStep; }
			}
			public UInt16 TimeInterval_ms 
			{
				set { this.timeInterval_ms = value; }
				get { return this.timeInterval_ms; }
			}

			/// <summary>
			/// Same StructHelper round trip as the other structs; the helper alone decides how the
			/// six fields are written.
			/// </summary>
			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_LteTxLinPaRangeSettings_t1 Parse(string s)
			{
				afPtQAlign_LteTxLinPaRangeSettings_t1 result = (afPtQAlign_LteTxLinPaRangeSettings_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_LteTxLinPaRangeSettings_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of afPtQAlign_LteTxLinPaRangeSettings_t1; it follows the same
		/// EnsureInitDone-first pattern as the WCdma guarded struct, with timeInterval_ms as a
		/// sixth defaulted field.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_LteTxLinPaRangeSettings_t : System.ICloneable
		{
			/// <summary>
			/// Null until defaults are applied; only ever compared against null.
			/// </summary>
			[NonSerialized]
			private object initGuard;
			private double gainIndexStartPower;
			private AFBOOL hDetRequired;
			private UInt16 paRange;
			private UInt16 gainIndexStart;
			private UInt16 gainIndexStep;
			private UInt16 timeInterval_ms;

			/// <summary>
			/// Unread bool parameter; sets all six defaults and the guard, matching EnsureInitDone,
			/// so instances built this way skip first-touch initialization.
			/// </summary>
			public afPtQAlign_LteTxLinPaRangeSettings_t(bool ignored)
			{
				this.gainIndexStartPower = Convert.ToDouble(0.0);
				this.hDetRequired = AFBOOL.False;
				this.paRange = Convert.ToUInt16(0);
				this.gainIndexStart = Convert.ToUInt16(0);
				this.gainIndexStep = Convert.ToUInt16(0);
				this.timeInterval_ms = Convert.ToUInt16(0);
				this.initGuard = new object();
			}

			/// <summary>
			/// Runs only while the guard is null; when it does, it overwrites all six fields, so
			/// any field written while the guard was null is lost.
			/// </summary>
			private static void EnsureInitDone(ref afPtQAlign_LteTxLinPaRangeSettings_t obj)
			{
				if (obj.initGuard==null)
				{
					obj.gainIndexStartPower = Convert.ToDouble(0.0);
					obj.hDetRequired = AFBOOL.False;
					obj.paRange = Convert.ToUInt16(0);
					obj.gainIndexStart = Convert.ToUInt16(0);
					obj.gainIndexStep = Convert.ToUInt16(0);
					obj.timeInterval_ms = Convert.ToUInt16(0);
					obj.initGuard = new object();
				}
			}

			public double GainIndexStartPower 
			{
				// EnsureInitDone before the store keeps the new value from being overwritten by
				// defaults on a fresh instance.
				set { EnsureInitDone(ref this); this.gainIndexStartPower = value; }
				get { EnsureInitDone(ref this); return this.gainIndexStartPower; }
			}
			public AFBOOL HDetRequired 
			{
				set { EnsureInitDone(ref this); this.hDetRequired = value; }
				get { EnsureInitDone(ref this); return this.hDetRequired; }
			}
			public UInt16 PaRange 
			{
				set { EnsureInitDone(ref this); this.paRange = value; }
				get { EnsureInitDone(ref this); return this.paRange; }
			}
			public UInt16 GainIndexStart 
			{
				set { EnsureInitDone(ref this); this.gainIndexStart = value; }
				get { EnsureInitDone(ref this); return this.gainIndexStart; }
			}
			public UInt16 GainIndexStep 
			{
				set { EnsureInitDone(ref this); this.gainIndexStep = value; }
				get { EnsureInitDone(ref this); return this.gainIndexStep; }
			}
			public UInt16 TimeInterval_ms 
			{
				set { EnsureInitDone(ref this); this.timeInterval_ms = value; }
				get { EnsureInitDone(ref this); return this.timeInterval_ms; }
			}

			public void Reset()
			{
				// Clearing the guard makes the next line reapply all six defaults, including
				// timeInterval_ms back to 0.
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_LteTxLinPaRangeSettings_t Parse(string s)
			{
				afPtQAlign_LteTxLinPaRangeSettings_t result = (afPtQAlign_LteTxLinPaRangeSettings_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_LteTxLinPaRangeSettings_t));
				// Defaults replace the parsed fields only if the helper returned the value with a
				// null guard.
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded channel configuration of a band and two UInt16 channel numbers; default(T)
		/// holds band's default value and both channels at 0.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmKvcoV2ChannelConfig_t1 : System.ICloneable
		{
			private afPtQAlign_GsmBands_t band;
			private UInt16 loChan;
			private UInt16 hiChan;

			public afPtQAlign_GsmBands_t Band 
			{
				set { this.band = value; }
				get { return this.band; }
			}
			public UInt16 LoChan 
			{
				set { this.loChan = value; }
				get { return this.loChan; }
			}
			public UInt16 HiChan 
			{
				set { this.hiChan = value; }
				get { return this.hiChan; }
			}

			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmKvcoV2ChannelConfig_t1 Parse(string s)
			{
				afPtQAlign_GsmKvcoV2ChannelConfig_t1 result = (afPtQAlign_GsmKvcoV2ChannelConfig_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmKvcoV2ChannelConfig_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of the _t1 channel config. Unlike the numeric fields, band gets an explicit
		/// named default, afPtQAlign_gbGsm850, applied by both the constructor and EnsureInitDone.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmKvcoV2ChannelConfig_t : System.ICloneable
		{
			[NonSerialized]
			private object initGuard;
			private afPtQAlign_GsmBands_t band;
			private UInt16 loChan;
			private UInt16 hiChan;

			public afPtQAlign_GsmKvcoV2ChannelConfig_t(bool ignored)
			{
				// Keep this band default in step with EnsureInitDone; the two paths must agree or
				// constructed and lazily initialized instances would differ.
				this.band = afPtQAlign_GsmBands_t.afPtQAlign_gbGsm850;
				this.loChan = Convert.ToUInt16(0);
				this.hiChan = Convert.ToUInt16(0);
				this.initGuard = new object();
			}

			private static void EnsureInitDone(ref afPtQAlign_GsmKvcoV2ChannelConfig_t obj)
			{
				// First touch of an unguarded instance sets band to afPtQAlign_gbGsm850 and both
				// channels to 0; example: for a local x = new
				// afPtQAlign_GsmKvcoV2ChannelConfig_t(), reading x.LoChan sets x's guard and
				// returns 0.
				if (obj.initGuard==null)
				{
					obj.band = afPtQAlign_GsmBands_t.afPtQAlign_gbGsm850;
					obj.loChan = Convert.ToUInt16(0);
					obj.hiChan = Convert.ToUInt16(0);
					obj.initGuard = new object();
				}
			}

			public afPtQAlign_GsmBands_t Band 
			{
				// Assigning Band on a fresh instance first writes the defaults, then the new band,
				// so LoChan and HiChan read back as 0.
				set { EnsureInitDone(ref this); this.band = value; }
				get { EnsureInitDone(ref this); return this.band; }
			}
			public UInt16 LoChan 
			{
				set { EnsureInitDone(ref this); this.loChan = value; }
				get { EnsureInitDone(ref this); return this.loChan; }
			}
			public UInt16 HiChan 
			{
				set { EnsureInitDone(ref this); this.hiChan = value; }
				get { EnsureInitDone(ref this); return this.hiChan; }
			}

			public void Reset()
			{
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmKvcoV2ChannelConfig_t Parse(string s)
			{
				afPtQAlign_GsmKvcoV2ChannelConfig_t result = (afPtQAlign_GsmKvcoV2ChannelConfig_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmKvcoV2ChannelConfig_t));
				// Parsed values survive when the guard is non-null; otherwise all three fields
				// take their defaults.
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded result record: the configured band and channels plus one UInt32 value per
		/// channel, all at their default values in default(T).
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmKvcoV2Result_t1 : System.ICloneable
		{
			private afPtQAlign_GsmBands_t band;
			private UInt16 loChan;
			private UInt16 hiChan;
			private UInt32 loChanKvco;
			private UInt32 hiChanKvco;

			public afPtQAlign_GsmBands_t Band 
			{
				set { this.band = value; }
				get { return this.band; }
			}
			public UInt16 LoChan 
			{
				set { this.loChan = value; }
				get { return this.loChan; }
			}
			public UInt16 HiChan 
			{
				set { this.hiChan = value; }
				get { return this.hiChan; }
			}
			public UInt32 LoChanKvco 
			{
				set { this.loChanKvco = value; }
				get { return this.loChanKvco; }
			}
			public UInt32 HiChanKvco 
			{
				set { this.hiChanKvco = value; }
				get { return this.hiChanKvco; }
			}

			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmKvcoV2Result_t1 Parse(string s)
			{
				afPtQAlign_GsmKvcoV2Result_t1 result = (afPtQAlign_GsmKvcoV2Result_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmKvcoV2Result_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of the _t1 result; it follows the channel-config pattern with band
		/// defaulting to afPtQAlign_gbGsm850, and adds the two UInt32 per-channel values defaulting
		/// to 0.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmKvcoV2Result_t : System.ICloneable
		{
			[NonSerialized]
			private object initGuard;
			private afPtQAlign_GsmBands_t band;
			private UInt16 loChan;
			private UInt16 hiChan;
			private UInt32 loChanKvco;
			private UInt32 hiChanKvco;

			/// <summary>
			/// The bool argument goes unused; assignments mirror EnsureInitDone so both
			/// initialization paths yield the same five defaults.
			/// </summary>
			public afPtQAlign_GsmKvcoV2Result_t(bool ignored)
			{
				this.band = afPtQAlign_GsmBands_t.afPtQAlign_gbGsm850;
				this.loChan = Convert.ToUInt16(0);
				this.hiChan = Convert.ToUInt16(0);
				this.loChanKvco = Convert.ToUInt32(0);
				this.hiChanKvco = Convert.ToUInt32(0);
				this.initGuard = new object();
			}

			private static void EnsureInitDone(ref afPtQAlign_GsmKvcoV2Result_t obj)
			{
				if (obj.initGuard==null)
				{
					obj.band = afPtQAlign_GsmBands_t.afPtQAlign_gbGsm850;
					obj.loChan = Convert.ToUInt16(0);
					obj.hiChan = Convert.ToUInt16(0);
					obj.loChanKvco = Convert.ToUInt32(0);
					obj.hiChanKvco = Convert.ToUInt32(0);
					obj.initGuard = new object();
				}
			}

			public afPtQAlign_GsmBands_t Band 
			{
				set { EnsureInitDone(ref this); this.band = value; }
				get { EnsureInitDone(ref this); return this.band; }
			}
			public UInt16 LoChan 
			{
				set { EnsureInitDone(ref this); this.loChan = value; }
				get { EnsureInitDone(ref this); return this.loChan; }
			}
			public UInt16 HiChan 
			{
				set { EnsureInitDone(ref this); this.hiChan = value; }
				get { EnsureInitDone(ref this); return this.hiChan; }
			}
			public UInt32 LoChanKvco 
			{
				// Initialize before the store, otherwise the first EnsureInitDone call would reset
				// the written value to 0.
				set { EnsureInitDone(ref this); this.loChanKvco = value; }
				get { EnsureInitDone(ref this); return this.loChanKvco; }
			}
			public UInt32 HiChanKvco 
			{
				set { EnsureInitDone(ref this); this.hiChanKvco = value; }
				get { EnsureInitDone(ref this); return this.hiChanKvco; }
			}

			public void Reset()
			{
				// Forces all five fields back to defaults and swaps in a new guard object.
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmKvcoV2Result_t Parse(string s)
			{
				afPtQAlign_GsmKvcoV2Result_t result = (afPtQAlign_GsmKvcoV2Result_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmKvcoV2Result_t));
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded Rx gain config: a double level and a UInt16 gain range, both 0 in default(T).
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmRxGainConfig_t1 : System.ICloneable
		{
			private double downlinkTchLevel;
			private UInt16 gainRange;

			public double DownlinkTchLevel 
			{
				set { this.downlinkTchLevel = value; }
				get { return this.downlinkTchLevel; }
			}
			public UInt16 GainRange 
			{
				set { this.gainRange = value; }
				get { return this.gainRange; }
			}

			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmRxGainConfig_t1 Parse(string s)
			{
				afPtQAlign_GsmRxGainConfig_t1 result = (afPtQAlign_GsmRxGainConfig_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmRxGainConfig_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of the Rx gain config; the constructor, EnsureInitDone and Reset all set
		/// downlinkTchLevel to 0.0 and gainRange to 0.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmRxGainConfig_t : System.ICloneable
		{
			[NonSerialized]
			private object initGuard;
			private double downlinkTchLevel;
			private UInt16 gainRange;

			public afPtQAlign_GsmRxGainConfig_t(bool ignored)
			{
				this.downlinkTchLevel = Convert.ToDouble(0.0);
				this.gainRange = Convert.ToUInt16(0);
				this.initGuard = new object();
			}

			/// <summary>
			/// Example: a default(T) array element read through arr[i].GainRange gets
			/// downlinkTchLevel 0.0, gainRange 0 and a guard, then returns 0.
			/// </summary>
			private static void EnsureInitDone(ref afPtQAlign_GsmRxGainConfig_t obj)
			{
				if (obj.initGuard==null)
				{
					obj.downlinkTchLevel = Convert.ToDouble(0.0);
					obj.gainRange = Convert.ToUInt16(0);
					obj.initGuard = new object();
				}
			}

			public double DownlinkTchLevel 
			{
				// Set after EnsureInitDone so the value is not replaced by 0.0.
				set { EnsureInitDone(ref this); this.downlinkTchLevel = value; }
				get { EnsureInitDone(ref this); return this.downlinkTchLevel; }
			}
			public UInt16 GainRange 
			{
				set { EnsureInitDone(ref this); this.gainRange = value; }
				get { EnsureInitDone(ref this); return this.gainRange; }
			}

			public void Reset()
			{
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmRxGainConfig_t Parse(string s)
			{
				afPtQAlign_GsmRxGainConfig_t result = (afPtQAlign_GsmRxGainConfig_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmRxGainConfig_t));
				// A null guard after parsing means both fields are reset to defaults here.
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded Rssi result holding a channel, gain range and UInt32 reading; all three are 0
		/// in default(T).
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmRxRssiResult_t1 : System.ICloneable
		{
			private UInt16 frequencyChannel;
			private UInt16 gainRange;
			private UInt32 rssi;

			public UInt16 FrequencyChannel 
			{
				set { this.frequencyChannel = value; }
				get { return this.frequencyChannel; }
			}
			public UInt16 GainRange 
			{
				set { this.gainRange = value; }
				get { return this.gainRange; }
			}
			public UInt32 Rssi 
			{
				set { this.rssi = value; }
				get { return this.rssi; }
			}

			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmRxRssiResult_t1 Parse(string s)
			{
				afPtQAlign_GsmRxRssiResult_t1 result = (afPtQAlign_GsmRxRssiResult_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmRxRssiResult_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Guarded twin of the Rssi result with all three fields defaulting to 0 through the
		/// constructor, EnsureInitDone and Reset.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_GsmRxRssiResult_t : System.ICloneable
		{
			[NonSerialized]
			private object initGuard;
			private UInt16 frequencyChannel;
			private UInt16 gainRange;
			private UInt32 rssi;

			/// <summary>
			/// The bool argument is not read; this is the route to an instance that starts guarded.
			/// </summary>
			public afPtQAlign_GsmRxRssiResult_t(bool ignored)
			{
				this.frequencyChannel = Convert.ToUInt16(0);
				this.gainRange = Convert.ToUInt16(0);
				this.rssi = Convert.ToUInt32(0);
				this.initGuard = new object();
			}

			private static void EnsureInitDone(ref afPtQAlign_GsmRxRssiResult_t obj)
			{
				if (obj.initGuard==null)
				{
					obj.frequencyChannel = Convert.ToUInt16(0);
					obj.gainRange = Convert.ToUInt16(0);
					obj.rssi = Convert.ToUInt32(0);
					obj.initGuard = new object();
				}
			}

			public UInt16 FrequencyChannel 
			{
				set { EnsureInitDone(ref this); this.frequencyChannel = value; }
				get { EnsureInitDone(ref this); return this.frequencyChannel; }
			}
			public UInt16 GainRange 
			{
				set { EnsureInitDone(ref this); this.gainRange = value; }
				get { EnsureInitDone(ref this); return this.gainRange; }
			}
			public UInt32 Rssi 
			{
				// Initialize first; writing rssi before EnsureInitDone on a fresh instance would
				// see it reset to 0.
				set { EnsureInitDone(ref this); this.rssi = value; }
				get { EnsureInitDone(ref this); return this.rssi; }
			}

			public void Reset()
			{
				// Reset clears the guard so the next line zeroes channel, gain range and rssi.
				this.initGuard = null;
				EnsureInitDone(ref this);
			}
			public override string ToString()
			{			
				EnsureInitDone(ref this);
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_GsmRxRssiResult_t Parse(string s)
			{
				afPtQAlign_GsmRxRssiResult_t result = (afPtQAlign_GsmRxRssiResult_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_GsmRxRssiResult_t));
				// Parsed fields are kept unless the guard came back null, in which case all three
				// become 0.
				EnsureInitDone(ref result);
				return result;
			}

			object ICloneable.Clone()
			{
				EnsureInitDone(ref this);
				return this.MemberwiseClone();
			}
		}

		/// <summary>
		/// Unguarded set of three UInt32 values with pass-through properties; default(T) holds all
		/// three at 0, and ToString, Parse and Clone work as in the other _t1 structs.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public struct afPtQAlign_XoTempSet_t1 : System.ICloneable
		{
			private UInt32 xo;
			private UInt32 pmic;
			private UInt32 pa;

			public UInt32 Xo 
			{
				set { this.xo = value; }
				get { return this.xo; }
			}
			public UInt32 Pmic 
			{
				set { this.pmic = value; }
				get { return this.pmic; }
			}
			public UInt32 Pa 
			{
				set { this.pa = value; }
				get { return this.pa; }
			}

			public override string ToString()
			{			
				return StructHelper.ConvertStructToString(this);
			}
			public static afPtQAlign_XoTempSet_t1 Parse(string s)
			{
				// Unboxing cast: a null from ConvertStringToStruct throws NullReferenceException.
				afPtQAlign_XoTempSet_t1 result = (afPtQAlign_XoTempSet_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_XoTempSet_t1));
				return result;
			}

			object ICloneable.Clone()
			{
				return this.MemberwiseClone();
			}
		}
}
