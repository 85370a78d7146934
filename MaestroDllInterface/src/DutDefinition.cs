/*
 * Describes one device under test for the DUT manager: a resource string, the ports that connect
 * it, and the power-supply and DUT ids it is given. Values are set once in the constructors and
 * exposed through getters only. MaestroDutManager flattens each port list into parallel arrays for
 * the native create call, and uses IsTheSame to decide whether two configurations describe the
 * same devices. Comparison is structural and order-sensitive: ports are matched position by
 * position, and each port compares only the fields of the addressing mode it was built with.
 */
using Fenmenia.PXI.Maestro.UI.Common;

namespace MaestroDllInterface
{
    public class DutDefinition
    {
        private string resourceString;
        private PortDefinition[] ports;
        private int psuId;
        private int dutId;

        /// <summary>
        /// The ports array is stored by reference, not copied, so later changes to the caller's
        /// array show through Ports and IsTheSame.
        /// </summary>
        public DutDefinition(string resourceString, PortDefinition[] ports, int psuId, int dutId)
        {
            this.resourceString = resourceString;
            this.ports = ports;
            this.psuId = psuId;
            this.dutId = dutId;
        }

        public string ResourceString
        {
            get { return resourceString; }
        }

        public PortDefinition[] Ports
        {
            get { return ports; }
        }

        public int PsuId
        {
            get { return psuId; }
        }

        public int DutId
        {
            get { return dutId; }
        }

        /// <summary>
        /// Ports are compared pairwise by position, so the same ports in a different order do not
        /// match; for example [A, B] against [B, A] returns false at the first element.
        /// </summary>
        public bool IsTheSame(DutDefinition other)
        {
            if (other == null)
            {
                return false;
            }
            if (ports == null && other.ports == null)
            {
                return true;
            }
            if (ports == null || other.ports == null)
            {
                return false;
            }
            if (ports.Length != other.ports.Length)
            {
                return false;
            }
            for (int i = 0; i < ports.Length; i++)
            {
                if (!ports[i].IsTheSame(other.ports[i]))
                {
                    return false;
                }
            }
            return
                resourceString == other.resourceString &&
                psuId == other.psuId &&
                dutId == other.dutId;
        }

        /// <summary>
        /// One link between a port on the device connection control (DCC) and a port on the device.
        /// Which constructor runs decides whether the DCC side is addressed by index or by name,
        /// and UseDccPortName records that choice.
        /// </summary>
        public class PortDefinition
        {
            private bool useDccPortName;
            private int dccPortIndex;
            private string dccPortName;
            private int devicePortIndex;
            private afPt_DevicePortType_t devicePortType;

            public PortDefinition(int dccPortIndex, int devicePortIndex, afPt_DevicePortType_t devicePortType)
            {
                useDccPortName = false;
                this.dccPortIndex = dccPortIndex;
                this.devicePortIndex = devicePortIndex;
                this.devicePortType = devicePortType;
            }

            /// <summary>
            /// Name form: dccPortIndex keeps its default of 0, and IsTheSame ignores it for
            /// name-addressed ports.
            /// </summary>
            public PortDefinition(string dccPortName, int devicePortIndex, afPt_DevicePortType_t devicePortType)
            {
                useDccPortName = true;
                this.dccPortName = dccPortName;
                this.devicePortIndex = devicePortIndex;
                this.devicePortType = devicePortType;
            }

            public bool UseDccPortName
            {
                get { return useDccPortName; }
            }

            public int DccPortIndex
            {
                get { return dccPortIndex; }
            }

            public string DccPortName
            {
                get { return dccPortName; }
            }

            public int DevicePortIndex
            {
                get { return devicePortIndex; }
            }

            public afPt_DevicePortType_t DevicePortType
            {
                get { return devicePortType; }
            }

            /// <summary>
            /// Ports in different addressing modes never match, even if their device fields agree.
            /// Only the DCC field for the active mode is compared, so two index ports with index 3
            /// match whatever their unused name fields hold. Names compare with ==, which is
            /// ordinal string value equality.
            /// </summary>
            public bool IsTheSame(PortDefinition other)
            {
                if (other == null)
                {
                    return false;
                }
                if (useDccPortName != other.useDccPortName)
                {
                    return false;
                }
                if (useDccPortName)
                {
                    if (dccPortName != other.dccPortName)
                    {
                        return false;
                    }
                }
                else
                {
                    if (dccPortIndex != other.dccPortIndex)
                    {
                        return false;
                    }
                }
                if (devicePortIndex != other.devicePortIndex)
                {
                    return false;
                }
                if (devicePortType != other.devicePortType)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
