/*
 * Declares the enumerations used by the alignment settings. Each member name starts with the
 * string given in its Prefix attribute, and all of them use MaestroEnumTypeConverter for type
 * conversion.
 */
using System.ComponentModel;
using Fenmenia.PXI.Maestro.UI.Common;

namespace Fenmenia.PXI.Maestro.UI.AtherosAlign {
    //NV Write Mode
        [Prefix("afPtAtherosAlign_nvwm")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_NVWriteMode_t {
            /// <summary>
            /// Only the first member is numbered explicitly, so later members take consecutive
            /// values: nvwmWrite is 1.
            /// </summary>
            afPtAtherosAlign_nvwmNone = 0,
            afPtAtherosAlign_nvwmWrite,
        };
    
    //MeasId
        [Prefix("afPtAtherosAlign_mi")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_MeasId_t {
            /// <summary>
            /// miAll is -1, so it stays outside the range of individual measurements, which count
            /// up from 0: miTxXtalCal 0, miTxPower 1, miRxRssi 2, miRxIQ 3, miNVCommit 4.
            /// </summary>
            afPtAtherosAlign_miAll = -1,
            afPtAtherosAlign_miTxXtalCal,
            afPtAtherosAlign_miTxPower,
            afPtAtherosAlign_miRxRssi,
            afPtAtherosAlign_miRxIQ,
            afPtAtherosAlign_miNVCommit,
        };

        //FrequencyBand
        [Prefix("afPtAtherosAlign_fb")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_FreqBand_t {
            /// <summary>
            /// These values are the index type of ChannelStartFreqIndexedObject: fb2_4GHz is 0 and
            /// fb5GHz is 1.
            /// </summary>
            afPtAtherosAlign_fb2_4GHz = 0,
            afPtAtherosAlign_fb5GHz,
        };

        //FrameFormat
        [Prefix("afPtAtherosAlign_ff")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_FrameFormat_t {
            afPtAtherosAlign_ffNonHT = 0,
            afPtAtherosAlign_ffHTMixed,
            afPtAtherosAlign_ffHTGreenfield,
            afPtAtherosAlign_ffVHT,
        };

        //ChannelBandwidth
            [Prefix("afPtAtherosAlign_cb")]
            [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_ChannelBandwidth_t {
            /// <summary>
            /// Values run from 0 for cb5MHz to 6 for cb80Plus80MHz; inserting a member in the
            /// middle shifts every later number.
            /// </summary>
            afPtAtherosAlign_cb5MHz = 0,
            afPtAtherosAlign_cb10MHz,
            afPtAtherosAlign_cb20MHz,
            afPtAtherosAlign_cb40MHz,
            afPtAtherosAlign_cb80MHz,
            afPtAtherosAlign_cb160MHz,
            afPtAtherosAlign_cb80Plus80MHz,
        };

        // Data Rate Table
        [Prefix("afPtAtherosAlign_dr")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_DataRate_t {
            /// <summary>
            /// Members are numbered by position from 0, so dr54Mbps is 19. The numbers are
            /// positions, not rates, and inserting or reordering members renumbers everything after
            /// the change.
            /// </summary>
            afPtAtherosAlign_dr1Mbps = 0,
            afPtAtherosAlign_dr1_5Mbps,
            afPtAtherosAlign_dr2Mbps,
            afPtAtherosAlign_dr2_25Mbps,
            afPtAtherosAlign_dr3Mbps,
            afPtAtherosAlign_dr4_5Mbps,
            afPtAtherosAlign_dr5_5Mbps,
            afPtAtherosAlign_dr6Mbps,
            afPtAtherosAlign_dr9Mbps,
            afPtAtherosAlign_dr11Mbps,
            afPtAtherosAlign_dr12Mbps,
            afPtAtherosAlign_dr13_5Mbps,
            afPtAtherosAlign_dr18Mbps,
            afPtAtherosAlign_dr22Mbps,
            afPtAtherosAlign_dr24Mbps,
            afPtAtherosAlign_dr27Mbps,
            afPtAtherosAlign_dr33Mbps,
            afPtAtherosAlign_dr36Mbps,
            afPtAtherosAlign_dr48Mbps,
            afPtAtherosAlign_dr54Mbps,
        };

        //CalibrationEnable
        [Prefix("afPtAtherosAlign_ce")]
        [TypeConverter(typeof(MaestroEnumTypeConverter))]
        public enum afPtAtherosAlign_CalibrationEnable_t {
            /// <summary>
            /// ceNo is 0 and ceYes is 1.
            /// </summary>
            afPtAtherosAlign_ceNo = 0,
            afPtAtherosAlign_ceYes,
        };
}
