/*
 * Holds QAlign calibration records (XO, PMIC and PA thermistor readings, XO trim results, XO
 * calibration factors, and WCDMA and LTE Tx/Rx point entries) as mutable value types that a
 * property grid can expand and that convert to and from text. There are two families. The structs
 * ending in _t1 have no guard, so their fields simply start at the CLR zero values. The guarded
 * structs carry a private initGuard object, and each accessor, ToString, Parse and Clone first
 * calls the struct's static EnsureInitDone, which writes every field's default and allocates a
 * guard while the guard is null. Because default(T), new T() and array elements leave the guard
 * null, a guarded value gets its defaults on first use, and Reset nulls the guard to force the
 * same rewrite. In both families, text conversion goes through StructHelper.ConvertStructToString
 * and StructHelper.ConvertStringToStruct.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Fenmenia.PXI.Maestro.UI.Common;


namespace Fenmenia.PXI.Maestro.UI.QAlign
{
    #region Structures

    //Structures required for pa and quad only qalign types//

    //Tuples//

    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_XoTempSet_t : ICloneable
    {
        /// <summary>
        /// Only whether this is null is ever tested. Null means the defaults below have not been
        /// written yet, and any object means they have. It holds no data of its own, and the
        /// [NonSerialized] mark keeps serializers that honour that attribute from writing it out.
        /// </summary>
        [NonSerialized()]
        private object initGuard;

        /// <summary>
        /// The readings are unsigned, so nothing below zero can be stored. With the summaries'
        /// milli-degree unit, 25 °C is stored as 25000, and a negative temperature cannot be held
        /// at all.
        /// </summary>
        private UInt32 xo;
        private UInt32 pmic;
        private UInt32 pa;

        /// <summary>
        /// The bool argument is never read. Calling this constructor gives a value whose guard is
        /// already set, whereas new afPtQAlign_XoTempSet_t() or default leaves the guard null.
        /// Either way all three readings end up 0; the only difference is whether they are written
        /// now or on first access.
        /// </summary>
        public afPtQAlign_XoTempSet_t(bool ignored)
        {
            xo = Convert.ToUInt32(0);
            pmic = Convert.ToUInt32(0);
            pa = Convert.ToUInt32(0);
            initGuard = new Object();
        }

        /// <summary>
        /// The value is taken by reference so the defaults land in the caller's storage and not in
        /// a copy; when an accessor calls it with ref this, that storage is the struct variable
        /// itself. Once the guard is set it does nothing, so values assigned after the first access
        /// are never overwritten.
        /// </summary>
        static void EnsureInitDone(ref afPtQAlign_XoTempSet_t obj)
        {
            // Any value that was not made by the bool constructor arrives here with a null guard:
            // default(T), new T(), a fresh array element or an unassigned field of a containing
            // class.
            if (obj.initGuard == null)
            {
                obj.xo = Convert.ToUInt32(0);
                obj.pmic = Convert.ToUInt32(0);
                obj.pa = Convert.ToUInt32(0);
                // The guard is assigned after the fields, so it reports initialisation only once
                // every default is in place.
                obj.initGuard = new Object();
            }
        }

        /// <summary>
        /// XO Thermister reading  in mDegreeC
        /// </summary>
        public UInt32 Xo
        {
            get
            {
                // The getter mutates this: on the first call it writes the defaults. If the
                // property is read through a copy (a readonly field, a method's return value, or a
                // List indexer), the initialisation lands on that copy and the stored value keeps
                // its null guard.
                EnsureInitDone(ref this);
                return xo;
            }
            set
            {
                // Initialising before the assignment matters, because doing it after would
                // overwrite the new value with 0. Example: on a fresh default value, Xo = 30000
                // first sets xo, pmic and pa to 0 and allocates the guard, then stores 30000 in
                // xo. A later Pmic read finds the guard set and returns 0 without touching xo.
                EnsureInitDone(ref this);
                xo = value;
            }
        }

        /// <summary>
        /// PMIC Thermister reading  in mDegreeC
        /// </summary>
        public UInt32 Pmic
        {
            get
            {
                EnsureInitDone(ref this);
                return pmic;
            }
            set
            {
                EnsureInitDone(ref this);
                pmic = value;
            }
        }


        /// <summary>
        /// PA Thermister reading  in mDegreeC
        /// </summary>
        public UInt32 Pa
        {
            // Pa follows the same pattern as Xo and Pmic, and the first call to any of the three
            // accessors initialises all three fields at once.
            get
            {
                EnsureInitDone(ref this);
                return pa;
            }
            set
            {
                EnsureInitDone(ref this);
                pa = value;
            }
        }


        /// <summary>
        /// Nulling the guard and then calling EnsureInitDone is what returns every reading to 0;
        /// calling EnsureInitDone alone would do nothing on a value that is already initialised.
        /// Afterwards the guard is a new object, different from the one held by any earlier copy or
        /// clone.
        /// </summary>
        public void Reset()
        {
            initGuard = null;
            EnsureInitDone(ref this);
        }

        /// <summary>
        /// Initialising first makes an untouched default value render with its written zeros.
        /// StructHelper receives a copy of this, so nothing it does can change the original.
        /// </summary>
        public override String ToString()
        {
            EnsureInitDone(ref this);
            return StructHelper.ConvertStructToString(this);
        }

        /// <summary>
        /// The object from ConvertStringToStruct is unboxed into retVal. The cast throws
        /// InvalidCastException if the helper returns another type, and NullReferenceException if
        /// it returns null.
        /// </summary>
        public static afPtQAlign_XoTempSet_t Parse(string s)
        {
            afPtQAlign_XoTempSet_t retVal =
                (afPtQAlign_XoTempSet_t)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_XoTempSet_t));
            // If the returned value's guard is still null, this call overwrites every reading with
            // 0, so parsed readings survive only when the conversion left a non-null guard.
            // Otherwise the call changes nothing.
            EnsureInitDone(ref retVal);
            return retVal;
        }

        /// <summary>
        /// Because this is an explicit interface implementation, it is reachable only through an
        /// ICloneable reference. MemberwiseClone on a struct boxes it and returns a boxed shallow
        /// copy that shares the same guard object, so both count as initialised. A later Reset on
        /// either one replaces only that one's guard.
        /// </summary>
        object ICloneable.Clone()
        {
            EnsureInitDone(ref this);
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// This is the unguarded counterpart of afPtQAlign_XoCalInfo_t with the same six fields. With
    /// no initGuard, default(T) already holds all-zero fields and every accessor is a plain read or
    /// write. ExpandableObjectConverter lets a property grid show the struct as a node that expands
    /// into its public properties, and ObjectEditor is registered as its UITypeEditor.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_XoCalInfo_t1 : ICloneable
    {
        /// <summary>
        /// The four trim stages are each stored as unsigned 16-bit values from 0 to 65535, and
        /// nothing here checks how they relate to one another.
        /// </summary>
        private UInt16 initXoTrim;
        private UInt16 dcXoTrim;
        private UInt16 fineXoTrim;
        private UInt16 finalXoTrim;
        /// <summary>
        /// sRamCaptureCount is signed while freqEstCalcCount is unsigned, so only the capture count
        /// can hold a negative value, and its upper limit is about half of the other's.
        /// </summary>
        private Int32 sRamCaptureCount;
        private UInt32 freqEstCalcCount;

        /// <summary>
        /// Coarse estimate actually used by chip
        /// </summary>
        public UInt16 InitXoTrim
        {
            get
            {
                return initXoTrim;
            }
            set
            {
                initXoTrim = value;
            }
        }

        /// <summary>
        /// Above initial, incl back off for DC offset
        /// </summary>
        public UInt16 DcXoTrim
        {
            get
            {
                return dcXoTrim;
            }
            set
            {
                dcXoTrim = value;
            }
        }

        /// <summary>
        /// Above DC, plus frequency at Fine point
        /// </summary>
        public UInt16 FineXoTrim
        {
            get
            {
                return fineXoTrim;
            }
            set
            {
                fineXoTrim = value;
            }
        }

        /// <summary>
        /// Best estimate of actual value
        /// </summary>
        public UInt16 FinalXoTrim
        {
            get
            {
                return finalXoTrim;
            }
            set
            {
                finalXoTrim = value;
            }
        }

        /// <summary>
        /// SRAM capture counter
        /// </summary>
        public Int32 SRamCaptureCount
        {
            get
            {
                return sRamCaptureCount;
            }
            set
            {
                sRamCaptureCount = value;
            }
        }
        
        public UInt32 FreqEstCalcCount
        {
            get
            {
                return freqEstCalcCount;
            }
            set
            {
                freqEstCalcCount = value;
            }
        }

        /// <summary>
        /// There is nothing to initialise, so the field values go to StructHelper exactly as they
        /// stand.
        /// </summary>
        public override String ToString()
        {
            return StructHelper.ConvertStructToString(this);
        }


        /// <summary>
        /// The unboxing cast throws if the helper returns null or another type. Unlike the guarded
        /// variant's Parse, no EnsureInitDone follows, so whatever fields the helper produced are
        /// returned unchanged.
        /// </summary>
        public static afPtQAlign_XoCalInfo_t1 Parse(string s)
        {
            afPtQAlign_XoCalInfo_t1 retVal =
                (afPtQAlign_XoCalInfo_t1)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_XoCalInfo_t1));

            return retVal;
        }

        /// <summary>
        /// This returns a boxed copy. Since every field is a value type, the copy is fully
        /// independent of the original.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the guarded version of the XO calibration info, with the same six fields as
    /// afPtQAlign_XoCalInfo_t1 plus initGuard. Every accessor, ToString, Parse and Clone runs
    /// EnsureInitDone first, so a value that has never been touched reads as all zeros once the
    /// defaults are written.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_XoCalInfo_t : ICloneable
    {
        [NonSerialized()]
        private object initGuard;
        private UInt16 initXoTrim;
        private UInt16 dcXoTrim;
        private UInt16 fineXoTrim;
        private UInt16 finalXoTrim;
        private Int32 sRamCaptureCount;
        private UInt32 freqEstCalcCount;

        /// <summary>
        /// The constructor writes the same zeros that EnsureInitDone writes and also sets the
        /// guard, so the first accessor call on a value built this way changes nothing.
        /// </summary>
        public afPtQAlign_XoCalInfo_t(bool ignored)
        {
            initXoTrim = Convert.ToUInt16(0);
            dcXoTrim = Convert.ToUInt16(0);
            fineXoTrim = Convert.ToUInt16(0);
            finalXoTrim = Convert.ToUInt16(0);
            sRamCaptureCount = Convert.ToInt32(0);
            freqEstCalcCount = Convert.ToUInt32(0);
            initGuard = new Object();
        }

        /// <summary>
        /// This list of six fields must match the constructor's list. A field added to the struct
        /// but left out here would not be touched by Reset and would keep its old value.
        /// </summary>
        static void EnsureInitDone(ref afPtQAlign_XoCalInfo_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.initXoTrim = Convert.ToUInt16(0);
                obj.dcXoTrim = Convert.ToUInt16(0);
                obj.fineXoTrim = Convert.ToUInt16(0);
                obj.finalXoTrim = Convert.ToUInt16(0);
                obj.sRamCaptureCount = Convert.ToInt32(0);
                obj.freqEstCalcCount = Convert.ToUInt32(0);
                obj.initGuard = new Object();
            }
        }

        /// <summary>
        /// Coarse estimate actually used by chip
        /// </summary>
        public UInt16 InitXoTrim
        {
            get
            {
                EnsureInitDone(ref this);
                return initXoTrim;
            }
            set
            {
                // As with the other guarded setters, initialisation runs before the store, so the
                // first property set on a fresh value keeps the assigned trim and zeros the other
                // five fields.
                EnsureInitDone(ref this);
                initXoTrim = value;
            }
        }
     
        /// <summary>
        /// Above initial, incl back off for DC offset
        /// </summary>
        public UInt16 DcXoTrim
        {
            get
            {
                EnsureInitDone(ref this);
                return dcXoTrim;
            }
            set
            {
                EnsureInitDone(ref this);
                dcXoTrim = value;
            }
        }
      
        /// <summary>
        /// Above DC, plus frequency at Fine point
        /// </summary>
        public UInt16 FineXoTrim
        {
            get
            {
                EnsureInitDone(ref this);
                return fineXoTrim;
            }
            set
            {
                EnsureInitDone(ref this);
                fineXoTrim = value;
            }
        }
      
        /// <summary>
        /// Best estimate of actual value.
        /// </summary>
        public UInt16 FinalXoTrim
        {
            get
            {
                EnsureInitDone(ref this);
                return finalXoTrim;
            }
            set
            {
                EnsureInitDone(ref this);
                finalXoTrim = value;
            }
        }
       
        /// <summary>
        /// SRAM capture counter
        /// </summary>
        public Int32 SRamCaptureCount
        {
            get
            {
                // Reading SRamCaptureCount on a default value returns 0 and, as a side effect,
                // initialises all six fields together with the guard.
                EnsureInitDone(ref this);
                return sRamCaptureCount;
            }
            set
            {
                EnsureInitDone(ref this);
                sRamCaptureCount = value;
            }
        }
      
        public UInt32 FreqEstCalcCount
        {
            get
            {
                EnsureInitDone(ref this);
                return freqEstCalcCount;
            }
            set
            {
                EnsureInitDone(ref this);
                freqEstCalcCount = value;
            }
        }

        /// <summary>
        /// Reset first drops the guard so that EnsureInitDone rewrites all six fields to 0. A clone
        /// taken earlier shares the old guard object, so it keeps its own values.
        /// </summary>
        public void Reset()
        {
            initGuard = null;
            EnsureInitDone(ref this);
        }

        /// <summary>
        /// A default value renders with its zeros already written, and StructHelper receives a copy
        /// of it.
        /// </summary>
        public override String ToString()
        {
            EnsureInitDone(ref this);
            return StructHelper.ConvertStructToString(this);
        }


        public static afPtQAlign_XoCalInfo_t Parse(string s)
        {
            afPtQAlign_XoCalInfo_t retVal =
                (afPtQAlign_XoCalInfo_t)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_XoCalInfo_t));
            // When the parsed value still has a null guard, this call zeroes all six fields. When
            // the guard is already set, it leaves the parsed values as they are.
            EnsureInitDone(ref retVal);
            return retVal;
        }

        object ICloneable.Clone()
        {
            // Initialisation runs on this before the copy is made, so the clone always carries a
            // non-null guard shared with the original.
            EnsureInitDone(ref this);
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is an unguarded calibration-factor record of seven unsigned 32-bit values and two
    /// unsigned 16-bit values. All nine are 0 in default(T), and the accessors apply no range
    /// checks.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_XoCalFacData_t1 : ICloneable
    {
        /// <summary>
        /// C3 through C0, T0, T0p and P are stored unchanged, so any value from 0 to 4294967295 is
        /// accepted. Nothing in this struct combines or interprets them.
        /// </summary>
        private UInt32 c3;
        private UInt32 c2;
        private UInt32 c1;
        private UInt32 c0;
        private UInt32 t0;
        private UInt32 t0p;
        private UInt32 p;
        /// <summary>
        /// ftQualInd and xoTrim are half the width of the fields above, so they accept only 0 to
        /// 65535.
        /// </summary>
        private UInt16 ftQualInd;
        private UInt16 xoTrim;

        public UInt32 C3
        {
            get
            {
                return c3;
            }
            set
            {
                c3 = value;
            }
        }

        public UInt32 C2
        {
            get
            {
                return c2;
            }
            set
            {
                c2 = value;
            }
        }

        public UInt32 C1
        {
            get
            {
                return c1;
            }
            set
            {
                c1 = value;
            }
        }

        public UInt32 C0
        {
            get
            {
                return c0;
            }
            set
            {
                c0 = value;
            }
        }

        public UInt32 T0
        {
            get
            {
                return t0;
            }
            set
            {
                t0 = value;
            }
        }

        public UInt32 T0p
        {
            get
            {
                return t0p;
            }
            set
            {
                t0p = value;
            }
        }

        public UInt32 P
        {
            get
            {
                return p;
            }
            set
            {
                p = value;
            }
        }

        public UInt16 FtQualInd
        {
            get
            {
                return ftQualInd;
            }
            set
            {
                ftQualInd = value;
            }
        }

        public UInt16 XoTrim
        {
            get
            {
                return xoTrim;
            }
            set
            {
                xoTrim = value;
            }
        }

        /// <summary>
        /// The nine fields are passed to StructHelper as they stand, with no initialisation step.
        /// </summary>
        public override String ToString()
        {
            return StructHelper.ConvertStructToString(this);
        }


        /// <summary>
        /// This returns the helper's result unchanged, with no EnsureInitDone afterwards, unlike
        /// afPtQAlign_XoCalFacData_t.Parse.
        /// </summary>
        public static afPtQAlign_XoCalFacData_t1 Parse(string s)
        {
            afPtQAlign_XoCalFacData_t1 retVal =
                (afPtQAlign_XoCalFacData_t1)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_XoCalFacData_t1));

            return retVal;
        }

        /// <summary>
        /// This returns a boxed copy whose nine value fields are independent of the original.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the guarded calibration-factor record. It has the same nine fields as
    /// afPtQAlign_XoCalFacData_t1 plus initGuard, and they are all written as 0 on first access
    /// through any member.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_XoCalFacData_t : ICloneable
    {
        [NonSerialized()]
        private object initGuard;
        private UInt32 c3;
        private UInt32 c2;
        private UInt32 c1;
        private UInt32 c0;
        private UInt32 t0;
        private UInt32 t0p;
        private UInt32 p;
        private UInt16 ftQualInd;
        private UInt16 xoTrim;

        /// <summary>
        /// The constructor sets all nine fields to 0 and allocates the guard, so later accessor
        /// calls skip initialisation.
        /// </summary>
        public afPtQAlign_XoCalFacData_t(bool ignored)
        {
            c3 = Convert.ToUInt32(0);
            c2 = Convert.ToUInt32(0);
            c1 = Convert.ToUInt32(0);
            c0 = Convert.ToUInt32(0);
            t0 = Convert.ToUInt32(0);
            t0p = Convert.ToUInt32(0);
            p = Convert.ToUInt32(0);
            ftQualInd = Convert.ToUInt16(0);
            xoTrim = Convert.ToUInt16(0);
            initGuard = new Object();
        }

        /// <summary>
        /// This must list the same nine fields as the constructor. Reset relies on it to return
        /// every field to 0, so a field missing here would survive a Reset.
        /// </summary>
        static void EnsureInitDone(ref afPtQAlign_XoCalFacData_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.c3 = Convert.ToUInt32(0);
                obj.c2 = Convert.ToUInt32(0);
                obj.c1 = Convert.ToUInt32(0);
                obj.c0 = Convert.ToUInt32(0);
                obj.t0 = Convert.ToUInt32(0);
                obj.t0p = Convert.ToUInt32(0);
                obj.p = Convert.ToUInt32(0);
                obj.ftQualInd = Convert.ToUInt16(0);
				obj.xoTrim = Convert.ToUInt16(0);
                obj.initGuard = new Object();
            }
        }

        public UInt32 C3
        {
            get
            {
                // The getter initialises this in place before reading, which works only on a
                // variable; on a copy, as with a readonly field, the guard stays null in the
                // stored value.
                EnsureInitDone(ref this);
                return c3;
            }
            set
            {
                // Example: on a fresh value, C3 = 7 first writes 0 to all nine fields and sets the
                // guard, then stores 7. Setting C2 afterwards leaves C3 at 7 because the guard is
                // already set.
                EnsureInitDone(ref this);
                c3 = value;
            }
        }

        public UInt32 C2
        {
            get
            {
                EnsureInitDone(ref this);
                return c2;
            }
            set
            {
                EnsureInitDone(ref this);
                c2 = value;
            }
        }

        public UInt32 C1
        {
            get
            {
                EnsureInitDone(ref this);
                return c1;
            }
            set
            {
                EnsureInitDone(ref this);
                c1 = value;
            }
        }

        public UInt32 C0
        {
            get
            {
                EnsureInitDone(ref this);
                return c0;
            }
            set
            {
                EnsureInitDone(ref this);
                c0 = value;
            }
        }

        public UInt32 T0
        {
            get
            {
                EnsureInitDone(ref this);
                return t0;
            }
            set
            {
                EnsureInitDone(ref this);
                t0 = value;
            }
        }

        public UInt32 T0p
        {
            get
            {
                EnsureInitDone(ref this);
                return t0p;
            }
            set
            {
                EnsureInitDone(ref this);
                t0p = value;
            }
        }

        public UInt32 P
        {
            get
            {
                EnsureInitDone(ref this);
                return p;
            }
            set
            {
                EnsureInitDone(ref this);
                p = value;
            }
        }

        public UInt16 FtQualInd
        {
            get
            {
                EnsureInitDone(ref this);
                return ftQualInd;
            }
            set
            {
                EnsureInitDone(ref this);
                ftQualInd = value;
            }
        }

        public UInt16 XoTrim
        {
            get
            {
                EnsureInitDone(ref this);
                return xoTrim;
            }
            set
            {
                EnsureInitDone(ref this);
                xoTrim = value;
            }
        }

        /// <summary>
        /// Reset returns all nine fields to 0 by dropping the guard and letting EnsureInitDone
        /// allocate a new one.
        /// </summary>
        public void Reset()
        {
            initGuard = null;
            EnsureInitDone(ref this);
        }

        public override String ToString()
        {
            EnsureInitDone(ref this);
            // Any value, even one never touched, reaches StructHelper with its defaults written.
            return StructHelper.ConvertStructToString(this);
        }


        public static afPtQAlign_XoCalFacData_t Parse(string s)
        {
            afPtQAlign_XoCalFacData_t retVal =
                (afPtQAlign_XoCalFacData_t)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_XoCalFacData_t));
            // A parsed value whose guard is still null is zeroed here. One whose guard was set
            // during conversion keeps its parsed factors.
            EnsureInitDone(ref retVal);
            return retVal;
        }

        object ICloneable.Clone()
        {
            // The clone is made after initialisation, so it shares a non-null guard object with
            // the original.
            EnsureInitDone(ref this);
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the unguarded WCDMA point entry. With no guard, its default RxAction is whichever
    /// enum member has value 0, and its flags hold AFBOOL's zero value. The guarded
    /// afPtQAlign_WCdmaCompTxRxPointEntry_t explicitly writes afPtQAlign_wcraCalDvgaOffset and
    /// AFBOOL.False instead, so fresh values of the two structs match only if those members are the
    /// zero values.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_WCdmaCompTxRxPointEntry_t1 : ICloneable
    {
        private afPtQAlign_WCdmaCompTxRxRxAction_t rxAction;
        /// <summary>
        /// The fields come in pairs: rxPower with rxAGC, and txPower with pdm. Each Derive flag
        /// picks which member of its pair the summaries call valid, but this struct stores both
        /// members of both pairs and never enforces the choice.
        /// </summary>
        private double rxPower;
        private AFBOOL deriveRxAGCFromRxPower;
        /// <summary>
        /// rxAGC is signed 16-bit and accepts negative levels, while pdm and paRange are unsigned.
        /// </summary>
        private Int16 rxAGC;
        private double txPower;
        private AFBOOL derivePdmFromTxPower;
        private UInt16 pdm;
        private UInt16 paRange;
        private AFBOOL hDetRequired;

        /// <summary>
        /// Specifies the type of rx path calibration (offset or scaling) to perform.
        /// </summary>
        public afPtQAlign_WCdmaCompTxRxRxAction_t RxAction
        {
            get
            {
                return rxAction;
            }
            set
            {
                rxAction = value;
            }
        }

        /// <summary>
        /// rxPower -  Rx power level at communication BDC/FDC in dBm.
        /// DeriveRxAGCFromRxPower= false   DeriveRxAGCFromRxPower= true 
        /// rxPower - ignored               rxPower - valid          
        /// rxAGC - valid                   rxAGC - ignored
        /// </summary>
        public double RxPower
        {
            get
            {
                return rxPower;
            }
            set
            {
                rxPower = value;
            }
        }

        /// <summary>
        /// DeriveRxAGCFromRxPower - Determines how the AGC level is calculated
        /// </summary>
        public AFBOOL DeriveRxAGCFromRxPower
        {
            get
            {
                return deriveRxAGCFromRxPower;
            }
            set
            {
                deriveRxAGCFromRxPower = value;
            }
        }

        /// <summary>
        /// rxAGC -  AGC level to be used at communication BDC/FDC.
        /// </summary>
        public Int16 RxAGC
        {
            get
            {
                return rxAGC;
            }
            set
            {
                rxAGC = value;
            }
        }

        /// <summary>
        /// txPower -  Tx power level at communication BDC/FDC in dBm.
        /// DerivePdmFromTxPower= false   DerivePdmFromTxPower= true 
        /// txPower - ignored             txPower - valid          
        /// pdm     - valid			     pdm     - ignored
        /// </summary>
        public double TxPower
        {
            get
            {
                return txPower;
            }
            set
            {
                txPower = value;
            }
        }

        /// <summary>
        /// DerivePdmFromTxPower - Determines how the DAC PDM setting is calculated
        /// </summary>
        public AFBOOL DerivePdmFromTxPower
        {
            get
            {
                return derivePdmFromTxPower;
            }
            set
            {
                derivePdmFromTxPower = value;
            }
        }

        /// <summary>
        /// pdm -  PDM setting to be used at at communication BDC/FDC.
        /// </summary>
        public UInt16 Pdm
        {
            get
            {
                return pdm;
            }
            set
            {
                pdm = value;
            }
        }

        /// <summary>
        /// paRange -  Select which PA range is at communication BDC/FDC.
        /// </summary>
        public UInt16 PaRange
        {
            get
            {
                return paRange;
            }
            set
            {
                paRange = value;
            }
        }

        /// <summary>
        /// hDetRequired - Do we need to measure the temperature of the mid 
        /// and high PAs in addition to the low PA that is usually measured.
        /// </summary>
        public AFBOOL HDetRequired
        {
            get
            {
                return hDetRequired;
            }
            set
            {
                hDetRequired = value;
            }
        }

        /// <summary>
        /// Every field, including the one the Derive flags mark as ignored, is passed to
        /// StructHelper.
        /// </summary>
        public override String ToString()
        {
            return StructHelper.ConvertStructToString(this);
        }


        /// <summary>
        /// The helper's result is returned as produced; nothing here fills in defaults or checks
        /// the Derive flags against the paired values.
        /// </summary>
        public static afPtQAlign_WCdmaCompTxRxPointEntry_t1 Parse(string s)
        {
            afPtQAlign_WCdmaCompTxRxPointEntry_t1 retVal =
                (afPtQAlign_WCdmaCompTxRxPointEntry_t1)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_WCdmaCompTxRxPointEntry_t1));

            return retVal;
        }

        /// <summary>
        /// This returns a boxed copy. The fields are numbers, AFBOOL values and an enum, so the
        /// copy holds its own values.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the guarded WCDMA point entry. It writes explicit defaults on first use rather than
    /// relying on each type's zero value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_WCdmaCompTxRxPointEntry_t : ICloneable
    {
        [NonSerialized()]
        private object initGuard;
        private afPtQAlign_WCdmaCompTxRxRxAction_t rxAction;
        private double rxPower;
        private AFBOOL deriveRxAGCFromRxPower;
        private Int16 rxAGC;
        private double txPower;
        private AFBOOL derivePdmFromTxPower;
        private UInt16 pdm;
        private UInt16 paRange;
        private AFBOOL hDetRequired;

        /// <summary>
        /// The bool argument is never read. This constructor writes the same defaults as
        /// EnsureInitDone and sets the guard in one step.
        /// </summary>
        public afPtQAlign_WCdmaCompTxRxPointEntry_t(bool ignored)
        {
            // Both derive flags start False, so by the summaries a fresh entry uses rxAGC and pdm
            // (both 0) and ignores rxPower and txPower.
            rxAction = afPtQAlign_WCdmaCompTxRxRxAction_t.afPtQAlign_wcraCalDvgaOffset;
            rxPower = Convert.ToDouble(0);
            deriveRxAGCFromRxPower = AFBOOL.False;
            rxAGC = Convert.ToInt16(0);
            txPower = Convert.ToDouble(0);
            derivePdmFromTxPower = AFBOOL.False;
            pdm = Convert.ToUInt16(0);
            paRange = Convert.ToUInt16(0);
            hDetRequired = AFBOOL.False;
            initGuard = new Object();
        }

        /// <summary>
        /// This writes nine defaults, including a named enum member and AFBOOL.False, only while
        /// the guard is null. A field added to the struct must be added both here and in the
        /// constructor, or Reset will not touch it.
        /// </summary>
        static void EnsureInitDone(ref afPtQAlign_WCdmaCompTxRxPointEntry_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.rxAction = afPtQAlign_WCdmaCompTxRxRxAction_t.afPtQAlign_wcraCalDvgaOffset;
                obj.rxPower = Convert.ToDouble(0);
                obj.deriveRxAGCFromRxPower = AFBOOL.False;
                obj.rxAGC = Convert.ToInt16(0);
                obj.txPower = Convert.ToDouble(0);
                obj.derivePdmFromTxPower = AFBOOL.False;
                obj.pdm = Convert.ToUInt16(0);
                obj.paRange = Convert.ToUInt16(0);
                obj.hDetRequired = AFBOOL.False;
                obj.initGuard = new Object();
            }
        }

        /// <summary>
        /// Specifies the type of rx path calibration (offset or scaling) to perform.
        /// </summary>
        public afPtQAlign_WCdmaCompTxRxRxAction_t RxAction
        {
            get
            {
                EnsureInitDone(ref this);
                return rxAction;
            }
            set
            {
                EnsureInitDone(ref this);
                rxAction = value;
            }
        }

        /// <summary>
        /// rxPower -  Rx power level at communication BDC/FDC in dBm.
        /// DeriveRxAGCFromRxPower= false   DeriveRxAGCFromRxPower= true 
        /// rxPower - ignored               rxPower - valid          
        /// rxAGC - valid                   rxAGC - ignored
        /// </summary>
        public double RxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return rxPower;
            }
            set
            {
                // The set order is what keeps the value: initialisation runs first and then the
                // assignment. Example: setting RxPower = -60.5 on a fresh value leaves rxPower at
                // -60.5 and every other field at its default.
                EnsureInitDone(ref this);
                rxPower = value;
            }
        }

        /// <summary>
        /// DeriveRxAGCFromRxPower - Determines how the AGC level is calculated
        /// </summary>
        public AFBOOL DeriveRxAGCFromRxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return deriveRxAGCFromRxPower;
            }
            set
            {
                EnsureInitDone(ref this);
                deriveRxAGCFromRxPower = value;
            }
        }


        /// <summary>
        /// rxAGC -  AGC level to be used at communication BDC/FDC.
        /// </summary>
        public Int16 RxAGC
        {
            get
            {
                EnsureInitDone(ref this);
                return rxAGC;
            }
            set
            {
                EnsureInitDone(ref this);
                rxAGC = value;
            }
        }

        /// <summary>
        /// txPower -  Tx power level at communication BDC/FDC in dBm.
        /// DerivePdmFromTxPower= false   DerivePdmFromTxPower= true 
        /// txPower - ignored             txPower - valid          
        /// pdm     - valid			     pdm     - ignored
        /// </summary>
        public double TxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return txPower;
            }
            set
            {
                EnsureInitDone(ref this);
                txPower = value;
            }
        }

        /// <summary>
        /// DerivePdmFromTxPower - Determines how the PDM setting is calculated
        /// </summary>
        public AFBOOL DerivePdmFromTxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return derivePdmFromTxPower;
            }
            set
            {
                EnsureInitDone(ref this);
                derivePdmFromTxPower = value;
            }
        }

        /// <summary>
        /// pdm -  PDM setting to be used at at communication BDC/FDC.
        /// </summary>
        public UInt16 Pdm
        {
            get
            {
                EnsureInitDone(ref this);
                return pdm;
            }
            set
            {
                EnsureInitDone(ref this);
                pdm = value;
            }
        }

        /// <summary>
        /// paRange -  Select which PA range is at communication BDC/FDC.
        /// </summary>
        public UInt16 PaRange
        {
            get
            {
                EnsureInitDone(ref this);
                return paRange;
            }
            set
            {
                EnsureInitDone(ref this);
                paRange = value;
            }
        }

        /// <summary>
        /// hDetRequired - Do we need to measure the temperature of the mid 
        /// and high PAs in addition to the low PA that is usually measured.
        /// </summary>
        public AFBOOL HDetRequired
        {
            get
            {
                EnsureInitDone(ref this);
                return hDetRequired;
            }
            set
            {
                EnsureInitDone(ref this);
                hDetRequired = value;
            }
        }

        /// <summary>
        /// After Reset, RxAction is back to afPtQAlign_wcraCalDvgaOffset and every flag is back to
        /// AFBOOL.False, not to whatever the types' zero values are.
        /// </summary>
        public void Reset()
        {
            initGuard = null;
            EnsureInitDone(ref this);
        }

        public override String ToString()
        {
            EnsureInitDone(ref this);
            // Initialising first means even an untouched entry renders with
            // afPtQAlign_wcraCalDvgaOffset and False flags.
            return StructHelper.ConvertStructToString(this);
        }


        public static afPtQAlign_WCdmaCompTxRxPointEntry_t Parse(string s)
        {
            afPtQAlign_WCdmaCompTxRxPointEntry_t retVal =
                (afPtQAlign_WCdmaCompTxRxPointEntry_t)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_WCdmaCompTxRxPointEntry_t));
            // If the parsed entry still has a null guard, this replaces every field, including
            // RxAction and the flags, with the defaults. Otherwise it leaves the parsed entry as
            // it is.
            EnsureInitDone(ref retVal);
            return retVal;
        }

        object ICloneable.Clone()
        {
            // The guard is set on this before copying, so the boxed clone is already initialised
            // and shares that guard object.
            EnsureInitDone(ref this);
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the unguarded LTE point entry. It has the same layout as the WCDMA one, except that
    /// gainIndex and deriveGainIndexFromTxPower take the places of pdm and derivePdmFromTxPower.
    /// Its defaults are the types' zero values, not the named members the guarded LTE struct
    /// writes.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_LteCompTxRxPointEntry_t1 : ICloneable
    {
        private afPtQAlign_LteCompTxRxRxAction_t rxAction;
        private double rxPower;
        private AFBOOL deriveRxAGCFromRxPower;
        private Int16 rxAGC;
        private double txPower;
        /// <summary>
        /// This flag pairs txPower with gainIndex in the same way the WCDMA entry pairs txPower
        /// with pdm. The struct only stores the flag and does not act on it.
        /// </summary>
        private AFBOOL deriveGainIndexFromTxPower;
        private UInt16 gainIndex;
        private UInt16 paRange;
        private AFBOOL hDetRequired;

        /// <summary>
        /// Specifies the type of rx path calibration (offset or scaling) to perform.
        /// </summary>
        public afPtQAlign_LteCompTxRxRxAction_t RxAction
        {
            get
            {
                return rxAction;
            }
            set
            {
                rxAction = value;
            }
        }

       /// <summary>
        /// rxPower -  Rx power level at communication BDC in dBm.
        /// DeriveRxAGCFromRxPower= false   DeriveRxAGCFromRxPower= true 
        /// rxPower - ignored               rxPower - valid          
        /// rxAGC - valid                   rxAGC - ignored
        /// </summary>
        public double RxPower
        {
            get
            {
                return rxPower;
            }
            set
            {
                rxPower = value;
            }
        }

        /// <summary>
        /// DeriveRxAGCFromRxPower - Determines how the AGC level is calculated
        /// </summary>
        public AFBOOL DeriveRxAGCFromRxPower
        {
            get
            {
                return deriveRxAGCFromRxPower;
            }
            set
            {
                deriveRxAGCFromRxPower = value;
            }
        }

        /// <summary>
        /// rxAGC -  AGC level to be used at communication BDC.
        /// </summary>
        public Int16 RxAGC
        {
            get
            {
                return rxAGC;
            }
            set
            {
                rxAGC = value;
            }
        }

        /// <summary>
        /// txPower -  Tx power level at communication BDC in dBm.
        /// DerivePdmFromTxPower= false   DerivePdmFromTxPower= true 
        /// txPower - ignored             txPower - valid          
        /// pdm     - valid			     pdm     - ignored
        /// </summary>
        public double TxPower
        {
            get
            {
                return txPower;
            }
            set
            {
                txPower = value;
            }
        }

        /// <summary>
        /// DerivePdmFromTxPower - Determines how the DAC PDM setting is calculated
        /// </summary>
        public AFBOOL DeriveGainIndexFromTxPower
        {
            get
            {
                return deriveGainIndexFromTxPower;
            }
            set
            {
                deriveGainIndexFromTxPower = value;
            }
        }

        /// <summary>
        /// gainIndex -  Gain index to be used at communication BDC.
        /// </summary>
        public UInt16 GainIndex
        {
            get
            {
                return gainIndex;
            }
            set
            {
                gainIndex = value;
            }
        }

        /// <summary>
        /// paRange -  Select which PA range is at communication BDC.
        /// </summary>
        public UInt16 PaRange
        {
            get
            {
                return paRange;
            }
            set
            {
                paRange = value;
            }
        }

        /// <summary>
        /// hDetRequired - Do we need to measure the temperature of the mid 
        /// and high PAs in addition to the low PA that is usually measured.
        /// </summary>
        public AFBOOL HDetRequired
        {
            get
            {
                return hDetRequired;
            }
            set
            {
                hDetRequired = value;
            }
        }

        /// <summary>
        /// The field values are passed to StructHelper without any initialisation step.
        /// </summary>
        public override String ToString()
        {
            return StructHelper.ConvertStructToString(this);
        }


        /// <summary>
        /// This returns the converted value unchanged. The unboxing cast throws if the helper
        /// returns null or another type.
        /// </summary>
        public static afPtQAlign_LteCompTxRxPointEntry_t1 Parse(string s)
        {
            afPtQAlign_LteCompTxRxPointEntry_t1 retVal =
                (afPtQAlign_LteCompTxRxPointEntry_t1)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_LteCompTxRxPointEntry_t1));

            return retVal;
        }

        /// <summary>
        /// This returns a boxed copy whose fields are all value types and independent of the
        /// original.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.MemberwiseClone();
        }

    }

    /// <summary>
    /// This is the guarded LTE point entry. Every member runs EnsureInitDone first, so a value that
    /// has never been touched acquires explicit defaults on first use.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(ObjectEditor), typeof(UITypeEditor))]
    public struct afPtQAlign_LteCompTxRxPointEntry_t : ICloneable
    {
        [NonSerialized()]
        private object initGuard;
        private afPtQAlign_LteCompTxRxRxAction_t rxAction;
        private double rxPower;
        private AFBOOL deriveRxAGCFromRxPower;
        private Int16 rxAGC;
        private double txPower;
        private AFBOOL deriveGainIndexFromTxPower;
        private UInt16 gainIndex;
        private UInt16 paRange;
        private AFBOOL hDetRequired;

        public afPtQAlign_LteCompTxRxPointEntry_t(bool ignored)
        {
            // RxAction starts at afPtQAlign_lcraCalLnaOffset0, and both derive flags start False,
            // so by the summaries a fresh entry uses rxAGC and gainIndex, both 0.
            rxAction = afPtQAlign_LteCompTxRxRxAction_t.afPtQAlign_lcraCalLnaOffset0;
            rxPower = Convert.ToDouble(0);
            deriveRxAGCFromRxPower = AFBOOL.False;
            rxAGC = Convert.ToInt16(0);
            txPower = Convert.ToDouble(0);
            deriveGainIndexFromTxPower = AFBOOL.False;
            gainIndex = Convert.ToUInt16(0);
            paRange = Convert.ToUInt16(0);
            hDetRequired = AFBOOL.False;
            initGuard = new Object();
        }

        /// <summary>
        /// The nine field defaults written here must stay in step with the constructor, because
        /// Reset depends on this method alone to restore them.
        /// </summary>
        static void EnsureInitDone(ref afPtQAlign_LteCompTxRxPointEntry_t obj)
        {
            if (obj.initGuard == null)
            {
                obj.rxAction = afPtQAlign_LteCompTxRxRxAction_t.afPtQAlign_lcraCalLnaOffset0;
                obj.rxPower = Convert.ToDouble(0);
                obj.deriveRxAGCFromRxPower = AFBOOL.False;
                obj.rxAGC = Convert.ToInt16(0);
                obj.txPower = Convert.ToDouble(0);
                obj.deriveGainIndexFromTxPower = AFBOOL.False;
                obj.gainIndex = Convert.ToUInt16(0);
                obj.paRange = Convert.ToUInt16(0);
                obj.hDetRequired = AFBOOL.False;
                obj.initGuard = new Object();
            }
        }

        /// <summary>
        /// Specifies the type of rx path calibration (offset or scaling) to perform.
        /// </summary>
        public afPtQAlign_LteCompTxRxRxAction_t RxAction
        {
            get
            {
                EnsureInitDone(ref this);
                return rxAction;
            }
            set
            {
                // Initialising before the store means the first assignment to RxAction on a fresh
                // value keeps the new action and sets the other eight fields to their defaults.
                EnsureInitDone(ref this);
                rxAction = value;
            }
        }

       /// <summary>
        /// rxPower -  Rx power level at communication BDC in dBm.
        /// DeriveRxAGCFromRxPower= false   DeriveRxAGCFromRxPower= true 
        /// rxPower - ignored               rxPower - valid          
        /// rxAGC - valid                   rxAGC - ignored
        /// </summary>
        public double RxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return rxPower;
            }
            set
            {
                EnsureInitDone(ref this);
                rxPower = value;
            }
        }

        /// <summary>
        /// DeriveRxAGCFromRxPower - Determines how the AGC level is calculated
        /// </summary>
        public AFBOOL DeriveRxAGCFromRxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return deriveRxAGCFromRxPower;
            }
            set
            {
                EnsureInitDone(ref this);
                deriveRxAGCFromRxPower = value;
            }
        }


        /// <summary>
        /// rxAGC -  AGC level to be used at communication BDC.
        /// </summary>
        public Int16 RxAGC
        {
            get
            {
                EnsureInitDone(ref this);
                return rxAGC;
            }
            set
            {
                EnsureInitDone(ref this);
                rxAGC = value;
            }
        }

        /// <summary>
        /// txPower -  Tx power level at communication BDC in dBm.
        /// DerivePdmFromTxPower= false   DerivePdmFromTxPower= true 
        /// txPower - ignored             txPower - valid          
        /// pdm     - valid			     pdm     - ignored
        /// </summary>
        public double TxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return txPower;
            }
            set
            {
                EnsureInitDone(ref this);
                txPower = value;
            }
        }

        /// <summary>
        /// DerivePdmFromTxPower - Determines how the PDM setting is calculated
        /// </summary>
        public AFBOOL DeriveGainIndexFromTxPower
        {
            get
            {
                EnsureInitDone(ref this);
                return deriveGainIndexFromTxPower;
            }
            set
            {
                EnsureInitDone(ref this);
                deriveGainIndexFromTxPower = value;
            }
        }

        /// <summary>
        /// gainIndex -  Gain index to be used at communication BDC.
        /// </summary>
        public UInt16 GainIndex
        {
            get
            {
                EnsureInitDone(ref this);
                return gainIndex;
            }
            set
            {
                EnsureInitDone(ref this);
                // As with the other guarded setters, a value written here survives later accessor
                // calls because the guard is already set by then.
                gainIndex = value;
            }
        }

        /// <summary>
        /// paRange -  Select which PA range is at communication BDC.
        /// </summary>
        public UInt16 PaRange
        {
            get
            {
                EnsureInitDone(ref this);
                return paRange;
            }
            set
            {
                EnsureInitDone(ref this);
                paRange = value;
            }
        }

        /// <summary>
        /// hDetRequired - Do we need to measure the temperature of the mid 
        /// and high PAs in addition to the low PA that is usually measured.
        /// </summary>
        public AFBOOL HDetRequired
        {
            get
            {
                EnsureInitDone(ref this);
                return hDetRequired;
            }
            set
            {
                EnsureInitDone(ref this);
                hDetRequired = value;
            }
        }

        /// <summary>
        /// Reset restores RxAction to afPtQAlign_lcraCalLnaOffset0 and all three flags to False,
        /// and gives this value a new guard.
        /// </summary>
        public void Reset()
        {
            initGuard = null;
            EnsureInitDone(ref this);
        }

        public override String ToString()
        {
            EnsureInitDone(ref this);
            // Even an entry that was never touched is passed to StructHelper with its explicit
            // defaults written.
            return StructHelper.ConvertStructToString(this);
        }


        public static afPtQAlign_LteCompTxRxPointEntry_t Parse(string s)
        {
            afPtQAlign_LteCompTxRxPointEntry_t retVal =
                (afPtQAlign_LteCompTxRxPointEntry_t)StructHelper.ConvertStringToStruct(
                    s, typeof(afPtQAlign_LteCompTxRxPointEntry_t));
            // A parsed entry whose guard is still null has all nine fields replaced with the
            // defaults here. An entry whose guard was set during conversion is returned as parsed.
            EnsureInitDone(ref retVal);
            return retVal;
        }

        object ICloneable.Clone()
        {
            // Initialisation happens before the memberwise copy, so the returned boxed entry
            // shares the original's guard and counts as initialised.
            EnsureInitDone(ref this);
            return this.MemberwiseClone();
        }

    }
    #endregion

}
