/*
 * Follows the same pattern as the antenna struct but is keyed by frequency band. The
 * afPtAtherosAlign_FreqBand_t field is the index and a double start frequency is the value,
 * reachable through typed properties or the object-typed IndexedObject members, with string
 * conversion handled by StructHelper.
 */
using System;
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.AtherosAlign {
    [IndexedObjectTypeAttribute(typeof(afPtAtherosAlign_FreqBand_t), typeof(double))]
    public struct ChannelStartFreqIndexedObject : IndexedObject, IndexedObjectBase {
        private afPtAtherosAlign_FreqBand_t freqBand;
        private double channelStartFreq;

        [Category("Index")]
        public afPtAtherosAlign_FreqBand_t FreqBand {
            get { return this.freqBand; }
            set { this.freqBand = value; }
        }
        [Category("Value")]
        public double ChannelStartFreq {
            get { return this.channelStartFreq; }
            set { this.channelStartFreq = value; }
        }

        public override String ToString() {
            return StructHelper.ConvertIndexedStructToString(this);
        }

        public static ChannelStartFreqIndexedObject Parse(String s) {
            return Parse(s, null);
        }
        public static ChannelStartFreqIndexedObject Parse(String s, String defaultIndexValue) {
            // StructHelper returns object, which is unboxed here, so it must be a boxed
            // ChannelStartFreqIndexedObject or the cast throws.
            return (ChannelStartFreqIndexedObject)StructHelper.ConvertStringToIndexedStruct(s, typeof(ChannelStartFreqIndexedObject), defaultIndexValue);
        }

        #region IndexedObject Members

        object IndexedObject.Index {
            get {
                return this.freqBand;
            }
            set {
                this.freqBand = (afPtAtherosAlign_FreqBand_t)value;
            }
        }

        object IndexedObject.Value {
            get {
                return this.channelStartFreq;
            }
            set {
                // Requires exactly a boxed double; a boxed int such as 5, or a float, throws
                // InvalidCastException instead of being converted.
                this.channelStartFreq = (double)value;
            }
        }

        #endregion
    }
}
