/*
 * Pairs a uint antenna index with an AFBOOL state as a value type. Both fields can be reached
 * through typed properties or through the untyped IndexedObject Index and Value members, and
 * StructHelper handles the conversion to and from text.
 */
using System;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.AtherosAlign {
    [IndexedObjectTypeAttribute(typeof(UInt32), typeof(AFBOOL))]
    public struct AntennaStateIndexedObject : IndexedObject, IndexedObjectBase {
        private uint antenna;
        private AFBOOL antennaState;

        [Category("Index")]
        public uint Antenna {
            get { return this.antenna; }
            set { this.antenna = value; }
        }
        [Category("Value")]
        public AFBOOL AntennaState {
            get { return this.antennaState; }
            set { this.antennaState = value; }
        }

        public override String ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static AntennaStateIndexedObject Parse(String s) {
            // Passes null as the default index value to the two-argument overload.
            return Parse(s, null);
        }
        public static AntennaStateIndexedObject Parse(String s, String defaultIndexValue) {
            return (AntennaStateIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(AntennaStateIndexedObject), defaultIndexValue);
        }

        #region IndexedObject Members

        object IndexedObject.Index {
            get {
                return this.antenna;
            }
            set {
                // This unboxing cast needs a boxed value that is exactly a uint, so a boxed int or
                // long throws InvalidCastException. Setting through the interface changes only the
                // boxed copy, not an unboxed original.
                this.antenna = (uint)value;
            }
        }

        object IndexedObject.Value {
            get {
                return this.antennaState;
            }
            set {
                this.antennaState = (AFBOOL)value;
            }
        }

        #endregion
    }
}
