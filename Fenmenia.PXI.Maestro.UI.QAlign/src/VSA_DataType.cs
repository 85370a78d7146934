/*
 * Defines value types for QAlign parameters, each shown in a property grid as an expandable object
 * and converted to and from text through StructHelper. Most settings come in pairs. One struct's
 * fields start at zero. The other struct has the same fields but fills in its own defaults the
 * first time any of its members touches it, tracked by a private guard object. The indexed-object
 * structs pair an index with a value so StructHelper can write and read them as index/value
 * entries, and IndexedObject exposes both halves as untyped objects.
 */
namespace Fenmenia.PXI.Maestro.UI.QAlign
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using Fenmenia.PXI.Maestro.UI.Common;


    #region IQ Imbalance

    /// <summary>
    /// Plain variant: its fields hold exactly what was assigned, so
    /// default(afPtQAlign_Im2Result_t1) reads 0 for I, Q and G. ExpandableObjectConverter lets a
    /// property grid list these three as child rows.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_Im2Result_t1 : System.ICloneable
    {
        private ushort i;
        private ushort q;
        private ushort g;

        public ushort I { get { return this.i; }  set { this.i = value; } }
        public ushort Q { get { return this.q; } set { this.q = value; } }
        public ushort G { get { return this.g; } set { this.g = value; } }

        #region Object Overrides
        public override string ToString()
        {
            // Formatting is left wholly to StructHelper, and no initialisation step runs first,
            // unlike the guarded variant.
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_Im2Result_t1 Parse(string s)
        {
            // The cast unboxes the object StructHelper returns. A result of any other type throws
            // InvalidCastException, and a null result throws NullReferenceException.
            afPtQAlign_Im2Result_t1 param = (afPtQAlign_Im2Result_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_Im2Result_t1));

            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            // MemberwiseClone returns a boxed copy of this struct, so later changes to the
            // original do not reach the clone.
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// Guarded variant: an instance made by default or new T() has a null initGuard. The first
    /// property access, ToString, Clone or Parse replaces that state with the defaults below.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_Im2Result_t : System.ICloneable
    {
        /// <summary>
        /// Non-null marks the fields as initialised; the object is only ever compared with null,
        /// never read. NonSerialized keeps it out of serializers that honour the attribute.
        /// </summary>
        [NonSerialized]
        private object initGuard;
        private ushort i;
        private ushort q;
        private ushort g;

        /// <summary>
        /// The argument is not read. This overload sets the same defaults as EnsureInitDone and
        /// sets the guard, so the first property access keeps these values instead of rewriting
        /// them.
        /// </summary>
        public afPtQAlign_Im2Result_t(bool ignored)
        {
            this.i = Convert.ToUInt16(0);
            this.q = Convert.ToUInt16(0);
            this.g = Convert.ToUInt16(0);
            this.initGuard = new object();
        }

        /// <summary>
        /// Takes the struct by ref so the defaults land in the caller's storage rather than in a
        /// copy. Once the guard is set it does nothing, so assigned values survive later calls. Any
        /// new field needs its default both here and in the constructor.
        /// </summary>
        private static void EnsureInitDone(ref afPtQAlign_Im2Result_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.i = Convert.ToUInt16(0);
                obj.q = Convert.ToUInt16(0);
                obj.g = Convert.ToUInt16(0);
                obj.initGuard = new object();
            }
        }
        
        /// <summary>
        /// Every accessor initialises first, so a setter on a fresh default struct is not undone.
        /// For example, setting Q to 5 first fills I, Q and G with 0 and sets the guard, then
        /// writes 5, and later gets leave it at 5.
        /// </summary>
        public ushort I { get { EnsureInitDone(ref this); return this.i; }  set { EnsureInitDone(ref this); this.i = value; } }
        public ushort Q { get { EnsureInitDone(ref this); return this.q; } set { EnsureInitDone(ref this); this.q = value; } }
        public ushort G { get { EnsureInitDone(ref this); return this.g; } set { EnsureInitDone(ref this); this.g = value; } }

        #region Utility

        /// <summary>
        /// Clearing the guard forces EnsureInitDone to rewrite all fields, returning I, Q and G to
        /// 0 whatever they held.
        /// </summary>
        public void Reset()
        {
            this.initGuard = null;
            EnsureInitDone(ref this);
        }

        #endregion

        #region Object Overrides
        public override string ToString()
        {
            // Initialises before formatting, so a default struct is written with its defaults and
            // this instance gets its guard set as a side effect.
            EnsureInitDone(ref this);
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_Im2Result_t Parse(string s)
        {
            afPtQAlign_Im2Result_t param = (afPtQAlign_Im2Result_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_Im2Result_t));
            // Leaves the result with its guard set. A parsed struct whose guard is already set
            // keeps its values; one whose guard is null has all three fields set to 0 here.
            EnsureInitDone(ref param);
            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            // Initialising first means the copy carries a set guard and the same field values.
            // Both copies then share one guard object, which matters only for the null test.
            EnsureInitDone(ref this);

            return this.MemberwiseClone();
        }

        #endregion
    }

    #endregion
    #region ==== Transmit Burst ====

    /// <summary>
    /// Plain burst settings: a default instance has Slot, Tsc and NumBursts at 0, and DataSource
    /// and InfiniteBurst at their types' default values. Those need not match the guarded variant's
    /// dsRandom and False.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_TxBurstConfig_t1 : System.ICloneable
    {
        private ushort slot;
        private ushort tsc;
        private afPtQAlign_DataSource_t dataSource;
        private uint numBursts;
        private AFBOOL infiniteBurst;

        public ushort Slot { get { return this.slot; }  set { this.slot = value; } }
        public ushort Tsc { get { return this.tsc; } set { this.tsc = value; } }
        public afPtQAlign_DataSource_t DataSource { get { return this.dataSource; } set { this.dataSource = value; } }
        public uint NumBursts { get { return this.numBursts; } set { this.numBursts = value; } }
        public AFBOOL InfiniteBurst { get { return this.infiniteBurst; } set { this.infiniteBurst = value; } }

        #region Object Overrides
        public override string ToString()
        {
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_TxBurstConfig_t1 Parse(string s)
        {
            // Same unboxing cast as the other Parse methods, so StructHelper must return exactly
            // this struct type.
            afPtQAlign_TxBurstConfig_t1 param = (afPtQAlign_TxBurstConfig_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_TxBurstConfig_t1));

            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// Guarded burst settings; the defaults filled in on first use are Slot 0, Tsc 0, DataSource
    /// dsRandom, NumBursts 0 and InfiniteBurst False.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_TxBurstConfig_t : System.ICloneable
    {
        /// <summary>
        /// Same marker role as in the IQ result struct: null means the defaults below have not been
        /// applied yet.
        /// </summary>
        [NonSerialized]
        private object initGuard;
        private ushort slot;
        private ushort tsc;
        private afPtQAlign_DataSource_t dataSource;
        private uint numBursts;
        private AFBOOL infiniteBurst;

        /// <summary>
        /// Sets the five defaults directly and sets the guard. Keep these in step with
        /// EnsureInitDone, or new T(true) and a default instance would start from different values
        /// after first use.
        /// </summary>
        public afPtQAlign_TxBurstConfig_t(bool ignored)
        {
            this.slot = Convert.ToUInt16(0);
            this.tsc = Convert.ToUInt16(0);
            this.dataSource = afPtQAlign_DataSource_t.afPtQAlign_dsRandom;
            this.numBursts = Convert.ToUInt32(0);
            this.infiniteBurst = AFBOOL.False;
            this.initGuard = new object();
        }

        /// <summary>
        /// Runs once per instance: after the guard is set, assigned values such as NumBursts 10
        /// stay in place on later calls.
        /// </summary>
        private static void EnsureInitDone(ref afPtQAlign_TxBurstConfig_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.slot = Convert.ToUInt16(0);
                obj.tsc = Convert.ToUInt16(0);
                obj.dataSource = afPtQAlign_DataSource_t.afPtQAlign_dsRandom;
                obj.numBursts = Convert.ToUInt32(0);
                obj.infiniteBurst = AFBOOL.False;
                obj.initGuard = new object();
            }
        }
        
        public ushort Slot { get { EnsureInitDone(ref this); return this.slot; }  set { EnsureInitDone(ref this); this.slot = value; } }
        public ushort Tsc { get { EnsureInitDone(ref this); return this.tsc; } set { EnsureInitDone(ref this); this.tsc = value; } }
        /// <summary>
        /// A get on a default instance returns dsRandom, because EnsureInitDone writes it before
        /// the read.
        /// </summary>
        public afPtQAlign_DataSource_t DataSource { get { EnsureInitDone(ref this); return this.dataSource; } set { EnsureInitDone(ref this); this.dataSource = value; } }
        public uint NumBursts { get { EnsureInitDone(ref this); return this.numBursts; } set { EnsureInitDone(ref this); this.numBursts = value; } }
        public AFBOOL InfiniteBurst { get { EnsureInitDone(ref this); return this.infiniteBurst; } set { EnsureInitDone(ref this); this.infiniteBurst = value; } }

        #region Utility

        /// <summary>
        /// Restores all five defaults; for example, NumBursts 20 and InfiniteBurst True become 0
        /// and False.
        /// </summary>
        public void Reset()
        {
            this.initGuard = null;
            EnsureInitDone(ref this);
        }

        #endregion

        #region Object Overrides
        public override string ToString()
        {
            // ToString writes to this instance by setting its guard, so even this read-like call
            // changes the struct's state.
            EnsureInitDone(ref this);
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_TxBurstConfig_t Parse(string s)
        {
            afPtQAlign_TxBurstConfig_t param = (afPtQAlign_TxBurstConfig_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_TxBurstConfig_t));
            // Applies the guard step to the parsed local copy before it is returned by value.
            EnsureInitDone(ref param);
            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            EnsureInitDone(ref this);

            return this.MemberwiseClone();
        }

        #endregion
    }

    #endregion
    #region ==== Transmit Frame Matrix Slot ====

    /// <summary>
    /// Plain slot settings: a default instance has Mcs 0, whereas the guarded variant starts Mcs at
    /// 1.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_TxFrameMatrixSlotConfig_t1 : System.ICloneable
    {
        private AFBOOL active;
        private double txLeveldBm;
        private ushort mcs;

        public AFBOOL Active { get { return this.active; }  set { this.active = value; } }
        public double TxLeveldBm { get { return this.txLeveldBm; } set { this.txLeveldBm = value; } }
        public ushort Mcs { get { return this.mcs; } set { this.mcs = value; } }

        #region Object Overrides
        public override string ToString()
        {
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_TxFrameMatrixSlotConfig_t1 Parse(string s)
        {
            // Same exact-type unboxing as the other Parse methods.
            afPtQAlign_TxFrameMatrixSlotConfig_t1 param = (afPtQAlign_TxFrameMatrixSlotConfig_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_TxFrameMatrixSlotConfig_t1));

            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// Guarded slot settings; the defaults are Active False, TxLeveldBm 0 and Mcs 1, so Mcs is the
    /// only numeric default that is not 0.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_TxFrameMatrixSlotConfig_t : System.ICloneable
    {
        [NonSerialized]
        private object initGuard;
        private AFBOOL active;
        private double txLeveldBm;
        private ushort mcs;

        /// <summary>
        /// Sets the guard along with the defaults, so new T(true).Mcs reads 1 without
        /// EnsureInitDone changing anything.
        /// </summary>
        public afPtQAlign_TxFrameMatrixSlotConfig_t(bool ignored)
        {
            this.active = AFBOOL.False;
            this.txLeveldBm = Convert.ToDouble(0);
            this.mcs = Convert.ToUInt16(1);
            this.initGuard = new object();
        }

        /// <summary>
        /// Worked case: default(afPtQAlign_TxFrameMatrixSlotConfig_t) holds Mcs 0 and a null guard.
        /// The first call here writes Mcs 1, so Mcs then reads 1.
        /// </summary>
        private static void EnsureInitDone(ref afPtQAlign_TxFrameMatrixSlotConfig_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.active = AFBOOL.False;
                obj.txLeveldBm = Convert.ToDouble(0);
                obj.mcs = Convert.ToUInt16(1);
                obj.initGuard = new object();
            }
        }
        
        /// <summary>
        /// Each accessor may write fields, so it needs a writable instance. Read through a readonly
        /// field, the compiler calls it on a defensive copy, and the initialisation on that copy is
        /// discarded.
        /// </summary>
        public AFBOOL Active { get { EnsureInitDone(ref this); return this.active; }  set { EnsureInitDone(ref this); this.active = value; } }
        public double TxLeveldBm { get { EnsureInitDone(ref this); return this.txLeveldBm; } set { EnsureInitDone(ref this); this.txLeveldBm = value; } }
        public ushort Mcs { get { EnsureInitDone(ref this); return this.mcs; } set { EnsureInitDone(ref this); this.mcs = value; } }

        #region Utility

        /// <summary>
        /// Returns Active, TxLeveldBm and Mcs to False, 0 and 1.
        /// </summary>
        public void Reset()
        {
            this.initGuard = null;
            EnsureInitDone(ref this);
        }

        #endregion

        #region Object Overrides
        public override string ToString()
        {
            // For a default instance this writes Mcs 1 before formatting, so the text shows 1
            // rather than 0.
            EnsureInitDone(ref this);
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_TxFrameMatrixSlotConfig_t Parse(string s)
        {
            afPtQAlign_TxFrameMatrixSlotConfig_t param = (afPtQAlign_TxFrameMatrixSlotConfig_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_TxFrameMatrixSlotConfig_t));
            // Sets the guard on the parsed local before it is returned.
            EnsureInitDone(ref param);
            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            EnsureInitDone(ref this);

            return this.MemberwiseClone();
        }

        #endregion
    }

    #endregion
    #region ==== Path Delay ====

    /// <summary>
    /// Plain delay settings: default Start, Stop and Step are all 0. Start and Stop are signed
    /// 16-bit and hold -32768 to 32767, while Step is unsigned and cannot go negative.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_PathDelayConfig_t1 : System.ICloneable
    {
        private short start;
        private short stop;
        private ushort step;

        public short Start { get { return this.start; }  set { this.start = value; } }
        public short Stop { get { return this.stop; } set { this.stop = value; } }
        public ushort Step { get { return this.step; } set { this.step = value; } }

        #region Object Overrides
        public override string ToString()
        {
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_PathDelayConfig_t1 Parse(string s)
        {
            // Same exact-type unboxing as the other Parse methods.
            afPtQAlign_PathDelayConfig_t1 param = (afPtQAlign_PathDelayConfig_t1)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_PathDelayConfig_t1));

            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }


    /// <summary>
    /// Guarded delay settings; first use fills Start -100, Stop 100 and Step 1.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Editor(typeof(ObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public struct afPtQAlign_PathDelayConfig_t : System.ICloneable
    {
        [NonSerialized]
        private object initGuard;
        private short start;
        private short stop;
        private ushort step;

        public afPtQAlign_PathDelayConfig_t(bool ignored)
        {
            // The literals convert without overflow, since -100 and 100 fit in short and 1 fits in
            // ushort. Convert throws OverflowException for values outside those ranges.
            this.start = Convert.ToInt16(-100);
            this.stop = Convert.ToInt16(100);
            this.step = Convert.ToUInt16(1);
            this.initGuard = new object();
        }

        /// <summary>
        /// Worked case: default(afPtQAlign_PathDelayConfig_t) holds 0, 0, 0 with a null guard;
        /// after this call it holds -100, 100, 1 and the guard is set.
        /// </summary>
        private static void EnsureInitDone(ref afPtQAlign_PathDelayConfig_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.start = Convert.ToInt16(-100);
                obj.stop = Convert.ToInt16(100);
                obj.step = Convert.ToUInt16(1);
                obj.initGuard = new object();
            }
        }
        
        /// <summary>
        /// Setting Start on a default instance first applies all defaults, so Stop and Step then
        /// read 100 and 1 rather than 0.
        /// </summary>
        public short Start { get { EnsureInitDone(ref this); return this.start; }  set { EnsureInitDone(ref this); this.start = value; } }
        public short Stop { get { EnsureInitDone(ref this); return this.stop; } set { EnsureInitDone(ref this); this.stop = value; } }
        public ushort Step { get { EnsureInitDone(ref this); return this.step; } set { EnsureInitDone(ref this); this.step = value; } }

        #region Utility

        /// <summary>
        /// Returns Start, Stop and Step to -100, 100 and 1.
        /// </summary>
        public void Reset()
        {
            this.initGuard = null;
            EnsureInitDone(ref this);
        }

        #endregion

        #region Object Overrides
        public override string ToString()
        {
            EnsureInitDone(ref this);
            return  StructHelper.ConvertStructToString(this);
        }

        public static afPtQAlign_PathDelayConfig_t Parse(string s)
        {
            afPtQAlign_PathDelayConfig_t param = (afPtQAlign_PathDelayConfig_t)StructHelper.ConvertStringToStruct(s, typeof(afPtQAlign_PathDelayConfig_t));
            // Sets the guard on the parsed local before it is returned.
            EnsureInitDone(ref param);
            return param;
        }

        #endregion

        #region ICloneable

        object ICloneable.Clone()
        {
            EnsureInitDone(ref this);

            return this.MemberwiseClone();
        }

        #endregion
    }

    #endregion

    #region ==== Parameter objects ====

    /// <summary>
    /// Pairs a slot number with a guarded slot configuration. The attribute records the index and
    /// value types, ushort and afPtQAlign_TxFrameMatrixSlotConfig_t, which match the casts in the
    /// IndexedObject members.
    /// </summary>
    [IndexedObjectType(typeof(ushort), typeof(afPtQAlign_TxFrameMatrixSlotConfig_t))]
    public struct Gsm_Delay_TxFrameMatrixConfigIndexedObject : IndexedObject, IndexedObjectBase
    {
        private ushort slotIndex;
        /// <summary>
        /// Held by value. In a default container this value has a null guard, so its defaults
        /// appear on the first access to one of its members.
        /// </summary>
        private afPtQAlign_TxFrameMatrixSlotConfig_t gsm_Delay_TxFrameMatrixConfig;

        [Category("Index")]
        public ushort SlotIndex { get { return this.slotIndex; } set { this.slotIndex = value; } }

        /// <summary>
        /// The getter returns a copy, so changing a member of the result alters only that copy. To
        /// update the stored value, read it, change it and assign it back.
        /// </summary>
        [Category("Value")]
        public afPtQAlign_TxFrameMatrixSlotConfig_t Gsm_Delay_TxFrameMatrixConfig { get { return this.gsm_Delay_TxFrameMatrixConfig; } set { this.gsm_Delay_TxFrameMatrixConfig = value; } }


        #region Object Overrides

        public override string ToString()
        {
            // Uses the indexed form of StructHelper, which receives the whole struct, index and
            // value alike.
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Gsm_Delay_TxFrameMatrixConfigIndexedObject Parse(string s)
        {
            // Passes null as defaultIndexValue, leaving StructHelper to decide what happens when
            // the text carries no index.
            return Parse(s, null);
        }

        public static Gsm_Delay_TxFrameMatrixConfigIndexedObject Parse(string s, string defaultIndexValue)
        {
            // defaultIndexValue is handed on unchanged, and the cast needs StructHelper to return
            // this exact struct type.
            Gsm_Delay_TxFrameMatrixConfigIndexedObject param = (Gsm_Delay_TxFrameMatrixConfigIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_Delay_TxFrameMatrixConfigIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        /// <summary>
        /// Explicit implementation, reachable only through the IndexedObject interface. Reaching it
        /// that way boxes the struct, so a set through the interface changes the boxed copy, not
        /// the original variable.
        /// </summary>
        object IndexedObject.Index
        {
            get { return this.slotIndex; }
            // Unboxing needs an exact type match: a boxed ushort works, but a boxed int such as 3
            // throws InvalidCastException even though 3 fits.
            set { this.slotIndex = (ushort)value; }
        }

        object IndexedObject.Value
        {
            get { return this.gsm_Delay_TxFrameMatrixConfig; }
            // Unboxing to the struct type fails with NullReferenceException for null and with
            // InvalidCastException for any other type.
            set { this.gsm_Delay_TxFrameMatrixConfig = (afPtQAlign_TxFrameMatrixSlotConfig_t)value; }
        }

        #endregion
    }


        /// <summary>
        /// Same shape as the container above, but it holds the plain slot struct, whose members run
        /// no initialisation step.
        /// </summary>
        [IndexedObjectType(typeof(ushort), typeof(afPtQAlign_TxFrameMatrixSlotConfig_t1))]
    public struct Gsm_Delay_TxFrameMatrixConfigIndexedObject1 : IndexedObject, IndexedObjectBase
    {
        private ushort slotIndex;
        private afPtQAlign_TxFrameMatrixSlotConfig_t1 gsm_Delay_TxFrameMatrixConfig;

        [Category("Index")]
        public ushort SlotIndex { get { return this.slotIndex; } set { this.slotIndex = value; } }

        [Category("Value")]
        public afPtQAlign_TxFrameMatrixSlotConfig_t1 Gsm_Delay_TxFrameMatrixConfig { get { return this.gsm_Delay_TxFrameMatrixConfig; } set { this.gsm_Delay_TxFrameMatrixConfig = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Gsm_Delay_TxFrameMatrixConfigIndexedObject1 Parse(string s)
        {
            // Passes null as defaultIndexValue, as in the other single-argument Parse methods.
            return Parse(s, null);
        }

        public static Gsm_Delay_TxFrameMatrixConfigIndexedObject1 Parse(string s, string defaultIndexValue)
        {
            Gsm_Delay_TxFrameMatrixConfigIndexedObject1 param = (Gsm_Delay_TxFrameMatrixConfigIndexedObject1)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_Delay_TxFrameMatrixConfigIndexedObject1), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.slotIndex; }
            // Same exact-type rule: the boxed index must be a ushort.
            set { this.slotIndex = (ushort)value; }
        }

        object IndexedObject.Value
        {
            get { return this.gsm_Delay_TxFrameMatrixConfig; }
            // The value must box an afPtQAlign_TxFrameMatrixSlotConfig_t1; a guarded
            // afPtQAlign_TxFrameMatrixSlotConfig_t is a different type and throws here.
            set { this.gsm_Delay_TxFrameMatrixConfig = (afPtQAlign_TxFrameMatrixSlotConfig_t1)value; }
        }

        #endregion
    }


    /// <summary>
    /// Maps a 32-bit uint index to a 16-bit ushort value, so the index range is wider than the
    /// value range.
    /// </summary>
    [IndexedObjectType(typeof(uint), typeof(ushort))]
    public struct WCdma_TxLin_PaRangeIndexedObject : IndexedObject, IndexedObjectBase
    {
        private uint paRangeIndex;
        private ushort wCdma_TxLin_PaRange;

        [Category("Index")]
        public uint PaRangeIndex { get { return this.paRangeIndex; } set { this.paRangeIndex = value; } }

        [Category("Value")]
        public ushort WCdma_TxLin_PaRange { get { return this.wCdma_TxLin_PaRange; } set { this.wCdma_TxLin_PaRange = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_TxLin_PaRangeIndexedObject Parse(string s)
        {
            // Passes null as defaultIndexValue, leaving StructHelper to handle text that has no
            // index.
            return Parse(s, null);
        }

        public static WCdma_TxLin_PaRangeIndexedObject Parse(string s, string defaultIndexValue)
        {
            WCdma_TxLin_PaRangeIndexedObject param = (WCdma_TxLin_PaRangeIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_TxLin_PaRangeIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.paRangeIndex; }
            // A boxed uint is required; a boxed int index such as 2 throws InvalidCastException.
            set { this.paRangeIndex = (uint)value; }
        }

        object IndexedObject.Value
        {
            get { return this.wCdma_TxLin_PaRange; }
            // The value must box a ushort, so a value held as int has to be converted before it is
            // set.
            set { this.wCdma_TxLin_PaRange = (ushort)value; }
        }

        #endregion
    }


    /// <summary>
    /// Same index and value types as the range container, under its own type and property names.
    /// </summary>
    [IndexedObjectType(typeof(uint), typeof(ushort))]
    public struct WCdma_TxLin_PdmStartIndexedObject : IndexedObject, IndexedObjectBase
    {
        private uint paRangeIndex;
        private ushort wCdma_TxLin_PdmStart;

        [Category("Index")]
        public uint PaRangeIndex { get { return this.paRangeIndex; } set { this.paRangeIndex = value; } }

        [Category("Value")]
        public ushort WCdma_TxLin_PdmStart { get { return this.wCdma_TxLin_PdmStart; } set { this.wCdma_TxLin_PdmStart = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static WCdma_TxLin_PdmStartIndexedObject Parse(string s)
        {
            return Parse(s, null);
        }

        public static WCdma_TxLin_PdmStartIndexedObject Parse(string s, string defaultIndexValue)
        {
            WCdma_TxLin_PdmStartIndexedObject param = (WCdma_TxLin_PdmStartIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(WCdma_TxLin_PdmStartIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.paRangeIndex; }
            // Requires a boxed uint, just as the other uint-indexed containers do.
            set { this.paRangeIndex = (uint)value; }
        }

        object IndexedObject.Value
        {
            get { return this.wCdma_TxLin_PdmStart; }
            // Requires a boxed ushort; any other boxed numeric type throws.
            set { this.wCdma_TxLin_PdmStart = (ushort)value; }
        }

        #endregion
    }


    /// <summary>
    /// Same uint-to-ushort layout again, under separate type and property names.
    /// </summary>
    [IndexedObjectType(typeof(uint), typeof(ushort))]
    public struct Lte_TxLin_PaRangeIndexedObject : IndexedObject, IndexedObjectBase
    {
        private uint paRangeIndex;
        private ushort lte_TxLin_PaRange;

        [Category("Index")]
        public uint PaRangeIndex { get { return this.paRangeIndex; } set { this.paRangeIndex = value; } }

        [Category("Value")]
        public ushort Lte_TxLin_PaRange { get { return this.lte_TxLin_PaRange; } set { this.lte_TxLin_PaRange = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_TxLin_PaRangeIndexedObject Parse(string s)
        {
            return Parse(s, null);
        }

        public static Lte_TxLin_PaRangeIndexedObject Parse(string s, string defaultIndexValue)
        {
            Lte_TxLin_PaRangeIndexedObject param = (Lte_TxLin_PaRangeIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_TxLin_PaRangeIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.paRangeIndex; }
            // Requires a boxed uint index.
            set { this.paRangeIndex = (uint)value; }
        }

        object IndexedObject.Value
        {
            get { return this.lte_TxLin_PaRange; }
            set { this.lte_TxLin_PaRange = (ushort)value; }
        }

        #endregion
    }


    /// <summary>
    /// Same uint-to-ushort layout, with the value exposed as Lte_TxLin_GainIndexStart.
    /// </summary>
    [IndexedObjectType(typeof(uint), typeof(ushort))]
    public struct Lte_TxLin_GainIndexStartIndexedObject : IndexedObject, IndexedObjectBase
    {
        private uint paRangeIndex;
        private ushort lte_TxLin_GainIndexStart;

        [Category("Index")]
        public uint PaRangeIndex { get { return this.paRangeIndex; } set { this.paRangeIndex = value; } }

        [Category("Value")]
        public ushort Lte_TxLin_GainIndexStart { get { return this.lte_TxLin_GainIndexStart; } set { this.lte_TxLin_GainIndexStart = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Lte_TxLin_GainIndexStartIndexedObject Parse(string s)
        {
            return Parse(s, null);
        }

        public static Lte_TxLin_GainIndexStartIndexedObject Parse(string s, string defaultIndexValue)
        {
            Lte_TxLin_GainIndexStartIndexedObject param = (Lte_TxLin_GainIndexStartIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Lte_TxLin_GainIndexStartIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.paRangeIndex; }
            // Requires a boxed uint index; a boxed int or ushort throws InvalidCastException.
            set { this.paRangeIndex = (uint)value; }
        }

        object IndexedObject.Value
        {
            get { return this.lte_TxLin_GainIndexStart; }
            set { this.lte_TxLin_GainIndexStart = (ushort)value; }
        }

        #endregion
    }


    /// <summary>
    /// Holds an array of doubles per uint channel index; unlike the other containers, its value is
    /// a reference type.
    /// </summary>
    [IndexedObjectType(typeof(uint), typeof(double[]))]
    public struct Gsm_Da_PowerLevelsIndexedObject : IndexedObject, IndexedObjectBase
    {
        private uint channelIndex;
        /// <summary>
        /// Null in a default instance. Copies of the struct share one array, so writing an element
        /// through one copy shows in all of them.
        /// </summary>
        private double[] gsm_Da_PowerLevels;

        [Category("Index")]
        public uint ChannelIndex { get { return this.channelIndex; } set { this.channelIndex = value; } }

        /// <summary>
        /// Returns and stores the array reference itself, without copying it.
        /// </summary>
        [Category("Value")]
        public double[] Gsm_Da_PowerLevels { get { return this.gsm_Da_PowerLevels; } set { this.gsm_Da_PowerLevels = value; } }


        #region Object Overrides

        public override string ToString()
        {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static Gsm_Da_PowerLevelsIndexedObject Parse(string s)
        {
            return Parse(s, null);
        }

        public static Gsm_Da_PowerLevelsIndexedObject Parse(string s, string defaultIndexValue)
        {
            Gsm_Da_PowerLevelsIndexedObject param = (Gsm_Da_PowerLevelsIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(Gsm_Da_PowerLevelsIndexedObject), defaultIndexValue);

            return param;
        }

        #endregion

        #region IndexedObject

        object IndexedObject.Index
        {
            get { return this.channelIndex; }
            set { this.channelIndex = (uint)value; }
        }

        object IndexedObject.Value
        {
            get { return this.gsm_Da_PowerLevels; }
            // A null value passes this cast and is stored as null; any value that is not a double
            // array throws InvalidCastException.
            set { this.gsm_Da_PowerLevels = (double[])value; }
        }

        #endregion
    }
    #endregion 
}
