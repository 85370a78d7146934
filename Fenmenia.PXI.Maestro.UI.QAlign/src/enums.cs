/*
 * Defines the value sets used to configure and report the QAlign measurement options, such as data
 * source, sweep mode, measurement ID, result detail, receive actions, modulation, bands, LTE
 * bandwidth and waveform. Every enum has the same two attributes: a PrefixAttribute whose string
 * is the leading text shared by all of its member names, and a TypeConverterAttribute that makes
 * System.ComponentModel type descriptors use MaestroEnumTypeConverter for it. Most members take
 * implicit values counted from zero in declaration order. Inserting or reordering members
 * therefore changes the numeric value of every later member.
 */
namespace Fenmenia.PXI.Maestro.UI.QAlign
{
    using System.ComponentModel;
    using Fenmenia.PXI.Maestro.UI.Common;

    /// <summary>
    /// The prefix string must stay equal to the shared start of the member names, here
    /// "afPtQAlign_ds" for all four sources.
    /// </summary>
    [PrefixAttribute("afPtQAlign_ds")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_DataSource_t
    {
        afPtQAlign_dsRandom,
        afPtQAlign_dsTone,
        afPtQAlign_dsBuffer,
        afPtQAlign_dsDualTone
    }

    [PrefixAttribute("afPtQAlign_scm")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_SweepConfigMode_t
    {
        afPtQAlign_scmAuto,
        afPtQAlign_scmDirect,
        afPtQAlign_scmExtern
    }

    [PrefixAttribute("afPtQAlign_rcs")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_ReceiverChainSelection_t
    {
        afPtQAlign_rcsPrimary,
        afPtQAlign_rcsSecondary
    }

    [PrefixAttribute("afPtQAlign_mi")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_MeasId_t
    {
        /// <summary>
        /// All is pinned at -1, so the measurement that follows starts at 0 and the last one,
        /// Gsm_Delay, is 16. A measurement appended after it gets 17. The trailing comma after the
        /// last member is legal C#.
        /// </summary>
        afPtQAlign_miAll = -1,
        afPtQAlign_miGsm_Kvco,
        afPtQAlign_miGsm_Rx,
        afPtQAlign_miGsm_Da,
        afPtQAlign_miGsm_EdgePreDist,
        afPtQAlign_miGsm_ExtPolarTx,
        afPtQAlign_miWCdma_TxLin,
        afPtQAlign_miWCdma_CompTxRx,
        afPtQAlign_miWCdma_Im2,
        afPtQAlign_miLte_TxLin,
        afPtQAlign_miLte_CompTxRx,
        afPtQAlign_miGsm_KvcoV2,
        afPtQAlign_miGsm_Xo,
        afPtQAlign_miWCdma_Xo,
        afPtQAlign_miGsm_Cs,
        afPtQAlign_miWCdma_Dc,
        afPtQAlign_miWCdma_Thermistor,
        afPtQAlign_miGsm_Delay,
    }

    [PrefixAttribute("afPtQAlign_gcrm")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_GsmCsResultMode_t
    {
        afPtQAlign_gcrmBasic,
        afPtQAlign_gcrmAll
    }

    [PrefixAttribute("afPtQAlign_gdrm")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_GsmDelayResultMode_t
    {
        /// <summary>
        /// Basic, Extended and All are 0, 1 and 2.
        /// </summary>
        afPtQAlign_gdrmBasic,
        afPtQAlign_gdrmExtended,
        afPtQAlign_gdrmAll
    }

    [PrefixAttribute("afPtQAlign_im")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_Im2Mode_t
    {
        afPtQAlign_imDsbLcAm,
        afPtQAlign_imDsbLcAmWithPNC
    }

    [PrefixAttribute("afPtQAlign_wcra")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_WCdmaCompTxRxRxAction_t
    {
        /// <summary>
        /// Values are explicit and sparse: LNA offsets 1 to 4, DVGA offset 100 and DoNothing 255.
        /// No member is 0, so default(afPtQAlign_WCdmaCompTxRxRxAction_t) matches no named action.
        /// </summary>
        afPtQAlign_wcraCalLnaOffset1 = 1,
        afPtQAlign_wcraCalLnaOffset2,
        afPtQAlign_wcraCalLnaOffset3,
        afPtQAlign_wcraCalLnaOffset4,
        afPtQAlign_wcraCalDvgaOffset   = 100,
        afPtQAlign_wcraDoNothing = 255
    }

    [PrefixAttribute("afPtQAlign_lcra")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_LteCompTxRxRxAction_t
    {
        /// <summary>
        /// Unlike the WCDMA actions, LNA offsets start at 0 and run to 5, with DoNothing also
        /// pinned at 255.
        /// </summary>
        afPtQAlign_lcraCalLnaOffset0 = 0,
        afPtQAlign_lcraCalLnaOffset1,
        afPtQAlign_lcraCalLnaOffset2,
        afPtQAlign_lcraCalLnaOffset3,
        afPtQAlign_lcraCalLnaOffset4,
        afPtQAlign_lcraCalLnaOffset5,
        afPtQAlign_lcraDoNothing = 255
    }

    [PrefixAttribute("afPtQAlign_mt")]
    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    public enum afPtQAlign_ModulationType_t
    {
        /// <summary>
        /// Numbering starts at 1, giving Cw 1 through Cdma2000 6. A zero or default value matches
        /// no named modulation.
        /// </summary>
        afPtQAlign_mtCw = 1,
        afPtQAlign_mtAm,
        afPtQAlign_mtGsm,
        afPtQAlign_mtEdge,
        afPtQAlign_mtWCdma,
        afPtQAlign_mtCdma2000
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_gb")]
    public enum afPtQAlign_GsmBands_t
    {
        /// <summary>
        /// Implicit values run 0 to 3 in the order 850, 900, 1800, 1900.
        /// </summary>
        afPtQAlign_gbGsm850,
        afPtQAlign_gbGsm900,
        afPtQAlign_gbGsm1800,
        afPtQAlign_gbGsm1900
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_lb")]
    public enum afPtQAlign_LteBands_t
    {
        /// <summary>
        /// Band_N has the value N - 1 because counting starts at zero. For example, Band_1 is 0 and
        /// Band_41 is 40.
        /// </summary>
        afPtQAlign_lbBand_1,	
        afPtQAlign_lbBand_2,	
        afPtQAlign_lbBand_3,	
        afPtQAlign_lbBand_4,	
        afPtQAlign_lbBand_5,	
        afPtQAlign_lbBand_6,	
        afPtQAlign_lbBand_7,	
        afPtQAlign_lbBand_8,	
        afPtQAlign_lbBand_9,	
        afPtQAlign_lbBand_10,
        afPtQAlign_lbBand_11,
        afPtQAlign_lbBand_12,
        afPtQAlign_lbBand_13,
        afPtQAlign_lbBand_14,
        afPtQAlign_lbBand_15,
        afPtQAlign_lbBand_16,
        afPtQAlign_lbBand_17,
        afPtQAlign_lbBand_18,
        afPtQAlign_lbBand_19,
        afPtQAlign_lbBand_20,
        afPtQAlign_lbBand_21,
        afPtQAlign_lbBand_22,
        afPtQAlign_lbBand_23,
        afPtQAlign_lbBand_24,
        afPtQAlign_lbBand_25,
        afPtQAlign_lbBand_26,
        afPtQAlign_lbBand_27,
        afPtQAlign_lbBand_28,
        afPtQAlign_lbBand_29,
        afPtQAlign_lbBand_30,
        afPtQAlign_lbBand_31,
        afPtQAlign_lbBand_32,
        afPtQAlign_lbBand_33,
        afPtQAlign_lbBand_34,
        afPtQAlign_lbBand_35,
        afPtQAlign_lbBand_36,
        afPtQAlign_lbBand_37,
        afPtQAlign_lbBand_38,
        afPtQAlign_lbBand_39,
        afPtQAlign_lbBand_40,
        afPtQAlign_lbBand_41
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_wcb")]
    public enum afPtQAlign_WCdmaBands_t
    {
        /// <summary>
        /// The value does not follow the band number, because bands 2, 4 and 5 have more than one
        /// member. For example, Band_8 is 9 and Band_IMT is 12.
        /// </summary>
        afPtQAlign_wcbBand_1,	
        afPtQAlign_wcbBand_2_Add,	
        afPtQAlign_wcbBand_2_Gen,
        afPtQAlign_wcbBand_3,	
        afPtQAlign_wcbBand_4,	
        afPtQAlign_wcbBand_4_Add,
        afPtQAlign_wcbBand_4_Gen,
        afPtQAlign_wcbBand_5_Add,	
        afPtQAlign_wcbBand_5_Gen,	
        afPtQAlign_wcbBand_8,	
        afPtQAlign_wcbBand_9,
        afPtQAlign_wcbBand_11,
        afPtQAlign_wcbBand_IMT
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_c2kBand")]
    public enum afPtQAlign_Cdma2KBands_t
    {
        afPtQAlign_c2kBandIMT,
        afPtQAlign_c2kBand450,
        afPtQAlign_c2kBand450_EXT,
        afPtQAlign_c2kBand800,
        afPtQAlign_c2kBand800_EXT,
        afPtQAlign_c2kBand1800,
        afPtQAlign_c2kBand1900,
        afPtQAlign_c2kBand1900_EXT,
        afPtQAlign_c2kBandBC15
    }


    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_lbw")]
    public enum afPtQAlign_LteBandwidth_t
    {
        /// <summary>
        /// The values are ordinals 0 to 5, not bandwidths in MHz. For example, 20MHz is 5.
        /// </summary>
        afPtQAlign_lbw1_4MHz,
        afPtQAlign_lbw3MHz,
        afPtQAlign_lbw5MHz,
        afPtQAlign_lbw10MHz,
        afPtQAlign_lbw15MHz,
        afPtQAlign_lbw20MHz
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_lw")]
    public enum afPtQAlign_LteWaveform_t
    {
        /// <summary>
        /// UpPts, the last waveform, is 5.
        /// </summary>
        afPtQAlign_lw1MHzOffsetCw,
        afPtQAlign_lwLtePusch,
        afPtQAlign_lwLtePucch,
        afPtQAlign_lwLtePrach,
        afPtQAlign_lwLteSrs,
        afPtQAlign_lwUpPts,	
    }

    [TypeConverter(typeof(MaestroEnumTypeConverter))]
    [PrefixAttribute("afPtQAlign_mto")]
    public enum afPtQAlign_ModulationTone_t
    {
        /// <summary>
        /// Sinusoidal, the only member, is explicitly 1, so the default value 0 matches no named
        /// tone.
        /// </summary>
        afPtQAlign_mtoSinusoidal = 1
    }
}
