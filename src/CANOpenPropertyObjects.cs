/*
 * Holds an editable copy of a CANopen node's communication, SDO, PDO and two-motor drive
 * parameters, laid out for a PropertyGrid, and copies it to and from a `canopen` data object. The
 * constructor builds every wrapper once. The composite properties are getter-only views onto those
 * same instances, so the grid edits them in place through ExpandableObjectConverter.
 * LoadFromCANopenData pulls scalars, heartbeat slots, PDO settings and motor fields into the
 * wrappers, derives entry counts from the last non-zero slot, then refreshes the grid if one is
 * given. SaveToCANopenData pushes the same fields back, skipping any PDO or motor slot that is
 * null on the canopen side. Both methods use fixed sizes: 8 heartbeat and mapping slots, 16 PDOs
 * per direction and 2 motors.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace LorraVia
{
    #region CANopenPropertyObjects Core Class

    /// <summary>
    /// Main CANopen Property Objects container
    /// </summary>
    public class CANOpenPropertyObjects
    {
        /// <summary>
        /// One heartbeat wrapper is kept for the object's whole lifetime. LoadFromCANopenData
        /// overwrites its members instead of replacing it, so a grid already showing
        /// ConsumerHeartbeatTime sees the new values once it is refreshed.
        /// </summary>
        private ConsumerHeartbeatTimeWrapper _consumerHeartbeatTime;
        private ServerSDOWrapper _serverSDO;
        private ClientSDOWrapper _clientSDO1;
        /// <summary>
        /// Slot i in each of the four PDO arrays is PDO number i+1 at its group's base index plus
        /// i; for example, slot 10 is RPDO11 at 140Ah and 160Ah. The length 16 is repeated in the
        /// constructor, in both load and save loops and in the property list, so all of them must
        /// change together.
        /// </summary>
        private RPDOCommWrapper[] _rpdoCommWrappers = new RPDOCommWrapper[16];
        private TPDOCommWrapper[] _tpdoCommWrappers = new TPDOCommWrapper[16];
        private RPDOMappingWrapper[] _rpdoMappingWrappers = new RPDOMappingWrapper[16];
        private TPDOMappingWrapper[] _tpdoMappingWrappers = new TPDOMappingWrapper[16];
        /// <summary>
        /// Slot 0 is shown as Motor0 (0x60XX) and slot 1 as Motor1 (0x68XX); load and save each
        /// loop over exactly these two.
        /// </summary>
        private MotorParameters[] _motors = new MotorParameters[2];

        /// <summary>
        /// Fills every array slot so the getter-only properties never return null. Load and save
        /// dereference the slots without checks and rely on this.
        /// </summary>
        public CANOpenPropertyObjects()
        {
            _consumerHeartbeatTime = new ConsumerHeartbeatTimeWrapper();
            _serverSDO = new ServerSDOWrapper();
            _clientSDO1 = new ClientSDOWrapper();
            // One loop creates the four PDO wrappers for the same index together, so communication
            // and mapping slot i always exist as a pair.
            for (int i = 0; i < 16; i++)
            {
                _rpdoCommWrappers[i] = new RPDOCommWrapper();
                _tpdoCommWrappers[i] = new TPDOCommWrapper();
                _rpdoMappingWrappers[i] = new RPDOMappingWrapper();
                _tpdoMappingWrappers[i] = new TPDOMappingWrapper();
            }
            for (int i = 0; i < 2; i++)
            {
                _motors[i] = new MotorParameters();
            }
        }

        #region Properties - Communication Parameters (1000h-1017h)

        /// <summary>
        /// Plain auto-properties hold a detached copy of the value. They reach the canopen object
        /// only when SaveToCANopenData runs.
        /// </summary>
        [Category("Communication Parameters"), DisplayName("Index 100Ch: Guard Time")]
        public ushort GuardTime { get; set; }

        [Category("Communication Parameters"), DisplayName("Index 100Dh: Life Time Factor")]
        public byte LifeTimeFactor { get; set; }

        /// <summary>
        /// HexadecimalConverter changes only how the grid shows and parses this value; the stored
        /// uint is the same number either way.
        /// </summary>
        [Category("Communication Parameters"), DisplayName("Index 1014h: Emergency COB-ID"), TypeConverter(typeof(HexadecimalConverter))]
        public uint EmergencyCOBID { get; set; }

        /// <summary>
        /// There is no setter. The grid expands the wrapper and edits its members directly, so
        /// every change lands in the shared _consumerHeartbeatTime instance.
        /// </summary>
        [Category("Communication Parameters"), DisplayName("Index 1016h: Consumer Heartbeat Time"), TypeConverter(typeof(ExpandableObjectConverter))]
        public ConsumerHeartbeatTimeWrapper ConsumerHeartbeatTime
        {
            get { return _consumerHeartbeatTime; }
        }

        [Category("Communication Parameters"), DisplayName("Index 1017h: Producer Heartbeat Time")]
        public ushort ProducerHeartbeatTime { get; set; }

        #endregion

        #region Properties - SDO Parameters (1200h-127Fh)

        /// <summary>
        /// Server and client SDO wrappers are exposed the same way as the heartbeat wrapper: fixed
        /// instances edited in place, with no setter.
        /// </summary>
        [Category("SDO Parameters"), DisplayName("Index 1200h: Server SDO"), TypeConverter(typeof(ExpandableObjectConverter))]
        public ServerSDOWrapper ServerSDO
        {
            get { return _serverSDO; }
        }

        [Category("SDO Parameters"), DisplayName("Index 1280h: Client SDO 1"), TypeConverter(typeof(ExpandableObjectConverter))]
        public ClientSDOWrapper ClientSDO1
        {
            get { return _clientSDO1; }
        }

        #endregion

        #region Properties - RPDO Communication Parameters (1400h-15FFh)

        /// <summary>
        /// Each RPDOnComm property returns a fixed array slot. Numbering is one-based in the name
        /// and hexadecimal in the display name, so RPDO10 is slot 9 at index 1409h, and RPDO11 is
        /// slot 10 at 140Ah.
        /// </summary>
        [Category("RPDO Communication Parameters"), DisplayName("Index 1400h: RPDO1"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO1Comm { get { return _rpdoCommWrappers[0]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1401h: RPDO2"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO2Comm { get { return _rpdoCommWrappers[1]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1402h: RPDO3"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO3Comm { get { return _rpdoCommWrappers[2]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1403h: RPDO4"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO4Comm { get { return _rpdoCommWrappers[3]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1404h: RPDO5"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO5Comm { get { return _rpdoCommWrappers[4]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1405h: RPDO6"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO6Comm { get { return _rpdoCommWrappers[5]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1406h: RPDO7"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO7Comm { get { return _rpdoCommWrappers[6]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1407h: RPDO8"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO8Comm { get { return _rpdoCommWrappers[7]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1408h: RPDO9"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO9Comm { get { return _rpdoCommWrappers[8]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 1409h: RPDO10"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO10Comm { get { return _rpdoCommWrappers[9]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Ah: RPDO11"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO11Comm { get { return _rpdoCommWrappers[10]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Bh: RPDO12"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO12Comm { get { return _rpdoCommWrappers[11]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Ch: RPDO13"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO13Comm { get { return _rpdoCommWrappers[12]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Dh: RPDO14"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO14Comm { get { return _rpdoCommWrappers[13]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Eh: RPDO15"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO15Comm { get { return _rpdoCommWrappers[14]; } }

        [Category("RPDO Communication Parameters"), DisplayName("Index 140Fh: RPDO16"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOCommWrapper RPDO16Comm { get { return _rpdoCommWrappers[15]; } }

        #endregion

        #region Properties - TPDO Communication Parameters (1800h-19FFh)

        /// <summary>
        /// Same slot layout as the RPDO group: TPDOn reads _tpdoCommWrappers[n-1] and is shown at
        /// 1800h plus n-1 in hex, for example TPDO16 at 180Fh.
        /// </summary>
        [Category("TPDO Communication Parameters"), DisplayName("Index 1800h: TPDO1"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO1Comm { get { return _tpdoCommWrappers[0]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1801h: TPDO2"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO2Comm { get { return _tpdoCommWrappers[1]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1802h: TPDO3"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO3Comm { get { return _tpdoCommWrappers[2]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1803h: TPDO4"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO4Comm { get { return _tpdoCommWrappers[3]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1804h: TPDO5"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO5Comm { get { return _tpdoCommWrappers[4]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1805h: TPDO6"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO6Comm { get { return _tpdoCommWrappers[5]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1806h: TPDO7"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO7Comm { get { return _tpdoCommWrappers[6]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1807h: TPDO8"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO8Comm { get { return _tpdoCommWrappers[7]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1808h: TPDO9"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO9Comm { get { return _tpdoCommWrappers[8]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 1809h: TPDO10"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO10Comm { get { return _tpdoCommWrappers[9]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Ah: TPDO11"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO11Comm { get { return _tpdoCommWrappers[10]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Bh: TPDO12"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO12Comm { get { return _tpdoCommWrappers[11]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Ch: TPDO13"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO13Comm { get { return _tpdoCommWrappers[12]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Dh: TPDO14"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO14Comm { get { return _tpdoCommWrappers[13]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Eh: TPDO15"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO15Comm { get { return _tpdoCommWrappers[14]; } }

        [Category("TPDO Communication Parameters"), DisplayName("Index 180Fh: TPDO16"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOCommWrapper TPDO16Comm { get { return _tpdoCommWrappers[15]; } }

        #endregion

        #region Properties - RPDO Mapping Parameters (1600h-17FFh)

        /// <summary>
        /// Mapping wrappers share their slot index with the matching communication wrapper, and
        /// load and save handle both for the same i in one pass.
        /// </summary>
        [Category("RPDO Mapping"), DisplayName("Index 1600h: RPDO1"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO1Mapping { get { return _rpdoMappingWrappers[0]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1601h: RPDO2"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO2Mapping { get { return _rpdoMappingWrappers[1]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1602h: RPDO3"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO3Mapping { get { return _rpdoMappingWrappers[2]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1603h: RPDO4"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO4Mapping { get { return _rpdoMappingWrappers[3]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1604h: RPDO5"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO5Mapping { get { return _rpdoMappingWrappers[4]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1605h: RPDO6"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO6Mapping { get { return _rpdoMappingWrappers[5]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1606h: RPDO7"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO7Mapping { get { return _rpdoMappingWrappers[6]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1607h: RPDO8"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO8Mapping { get { return _rpdoMappingWrappers[7]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1608h: RPDO9"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO9Mapping { get { return _rpdoMappingWrappers[8]; } }

        [Category("RPDO Mapping"), DisplayName("Index 1609h: RPDO10"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO10Mapping { get { return _rpdoMappingWrappers[9]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Ah: RPDO11"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO11Mapping { get { return _rpdoMappingWrappers[10]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Bh: RPDO12"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO12Mapping { get { return _rpdoMappingWrappers[11]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Ch: RPDO13"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO13Mapping { get { return _rpdoMappingWrappers[12]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Dh: RPDO14"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO14Mapping { get { return _rpdoMappingWrappers[13]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Eh: RPDO15"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO15Mapping { get { return _rpdoMappingWrappers[14]; } }

        [Category("RPDO Mapping"), DisplayName("Index 160Fh: RPDO16"), TypeConverter(typeof(ExpandableObjectConverter))]
        public RPDOMappingWrapper RPDO16Mapping { get { return _rpdoMappingWrappers[15]; } }

        #endregion

        #region Properties - TPDO Mapping Parameters (1A00h-1BFFh)

        /// <summary>
        /// TPDOn mapping is slot n-1, shown at 1A00h plus n-1, and is paired with TPDOnComm in the
        /// load and save loops.
        /// </summary>
        [Category("TPDO Mapping"), DisplayName("Index 1A00h: TPDO1"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO1Mapping { get { return _tpdoMappingWrappers[0]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A01h: TPDO2"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO2Mapping { get { return _tpdoMappingWrappers[1]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A02h: TPDO3"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO3Mapping { get { return _tpdoMappingWrappers[2]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A03h: TPDO4"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO4Mapping { get { return _tpdoMappingWrappers[3]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A04h: TPDO5"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO5Mapping { get { return _tpdoMappingWrappers[4]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A05h: TPDO6"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO6Mapping { get { return _tpdoMappingWrappers[5]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A06h: TPDO7"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO7Mapping { get { return _tpdoMappingWrappers[6]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A07h: TPDO8"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO8Mapping { get { return _tpdoMappingWrappers[7]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A08h: TPDO9"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO9Mapping { get { return _tpdoMappingWrappers[8]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A09h: TPDO10"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO10Mapping { get { return _tpdoMappingWrappers[9]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Ah: TPDO11"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO11Mapping { get { return _tpdoMappingWrappers[10]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Bh: TPDO12"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO12Mapping { get { return _tpdoMappingWrappers[11]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Ch: TPDO13"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO13Mapping { get { return _tpdoMappingWrappers[12]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Dh: TPDO14"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO14Mapping { get { return _tpdoMappingWrappers[13]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Eh: TPDO15"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO15Mapping { get { return _tpdoMappingWrappers[14]; } }

        [Category("TPDO Mapping"), DisplayName("Index 1A0Fh: TPDO16"), TypeConverter(typeof(ExpandableObjectConverter))]
        public TPDOMappingWrapper TPDO16Mapping { get { return _tpdoMappingWrappers[15]; } }

        #endregion

        #region Properties - Motor Parameters (6000h-6FFFh)

        /// <summary>
        /// Both motors use the MotorParameters type and are copied field for field in the load and
        /// save loops.
        /// </summary>
        [Category("Motor Parameters"), DisplayName("Motor 0 (0x60XX)"), TypeConverter(typeof(ExpandableObjectConverter))]
        public MotorParameters Motor0
        {
            get { return _motors[0]; }
        }

        [Category("Motor Parameters"), DisplayName("Motor 1 (0x68XX)"), TypeConverter(typeof(ExpandableObjectConverter))]
        public MotorParameters Motor1
        {
            get { return _motors[1]; }
        }

        #endregion

        #region Load/Save Methods

        /// <summary>
        /// Load data from CANopen data object
        /// </summary>
        public void LoadFromCANopenData(canopen canopenData, PropertyGrid propertyGrid = null)
        {
            // The check runs before any field is touched, so a null argument leaves the current
            // values intact. Any later exception, such as an index past the end of a shorter
            // canopen array or a null mapping array, leaves the object partly loaded.
            if (canopenData == null)
                throw new ArgumentNullException("canopenData");

            GuardTime = canopenData.guardTime;
            LifeTimeFactor = canopenData.lifeTimeFactor;
            EmergencyCOBID = canopenData.cobIdEmcy;
            ProducerHeartbeatTime = canopenData.producerHeartbeatTime;

            // hbCount ends as one more than the highest slot index holding a non-zero value, not
            // as the number of non-zero slots. For slots [A, 0, B, 0, 0, 0, 0, 0] it becomes 3,
            // and all zeros give 0. Zero slots after the last non-zero one are still written to
            // the wrapper.
            int hbCount = 0;
            for (int i = 0; i < 8; i++)
            {
                uint hbValue = canopenData.consumerHeartbeatTime[i];
                // The switch routes the loop index to eight separately named wrapper properties,
                // because the wrapper offers no indexed access.
                switch (i)
                {
                    case 0: _consumerHeartbeatTime.NodeIDAndTime1 = hbValue; break;
                    case 1: _consumerHeartbeatTime.NodeIDAndTime2 = hbValue; break;
                    case 2: _consumerHeartbeatTime.NodeIDAndTime3 = hbValue; break;
                    case 3: _consumerHeartbeatTime.NodeIDAndTime4 = hbValue; break;
                    case 4: _consumerHeartbeatTime.NodeIDAndTime5 = hbValue; break;
                    case 5: _consumerHeartbeatTime.NodeIDAndTime6 = hbValue; break;
                    case 6: _consumerHeartbeatTime.NodeIDAndTime7 = hbValue; break;
                    case 7: _consumerHeartbeatTime.NodeIDAndTime8 = hbValue; break;
                }
                if (hbValue != 0) hbCount = i + 1;
            }
            // Set after the loop so it reflects all eight slots. This count is derived here only;
            // SaveToCANopenData does not read it back.
            _consumerHeartbeatTime.NumberOfEntries = (uint)hbCount;

            // SDO COB-IDs and the client node id are copied one to one, with no range check on
            // either side.
            _serverSDO.RxCobId = canopenData.serverSdoRxCobId;
            _serverSDO.TxCobId = canopenData.serverSdoTxCobId;
            _clientSDO1.RxCobId = canopenData.clientSdo1RxCobId;
            _clientSDO1.TxCobId = canopenData.clientSdo1TxCobId;
            _clientSDO1.NodeId = canopenData.clientSdo1NodeId;

            for (int i = 0; i < 16; i++)
            {
                // A null source PDO is skipped, so its wrappers keep what they already held:
                // constructor defaults or values from an earlier load.
                if (canopenData.rpdos[i] != null)
                {
                    // The RPDO COB-ID is written through SubIndex1.Value, while the TPDO side
                    // assigns SubIndex1 directly. Sub-index 4 is not copied in either direction.
                    _rpdoCommWrappers[i].SubIndex1.Value = canopenData.rpdos[i].cobId;
                    _rpdoCommWrappers[i].SubIndex2 = canopenData.rpdos[i].transmissionType;
                    _rpdoCommWrappers[i].SubIndex3 = canopenData.rpdos[i].inhibitTime;
                    _rpdoCommWrappers[i].SubIndex5 = canopenData.rpdos[i].eventTimer;
                    _rpdoCommWrappers[i].SubIndex6 = canopenData.rpdos[i].syncStartValue;

                    // Uses the same last-non-zero rule as the heartbeat count. Mapping [M, N, 0,
                    // 0, 0, 0, 0, 0] gives 2, and [0, 0, M, 0, 0, 0, 0, 0] gives 3.
                    int rpdoMapCount = 0;
                    for (int j = 0; j < 8; j++)
                    {
                        uint mapValue = canopenData.rpdos[i].mapping[j];
                        switch (j)
                        {
                            case 0: _rpdoMappingWrappers[i].MappingEntry1 = mapValue; break;
                            case 1: _rpdoMappingWrappers[i].MappingEntry2 = mapValue; break;
                            case 2: _rpdoMappingWrappers[i].MappingEntry3 = mapValue; break;
                            case 3: _rpdoMappingWrappers[i].MappingEntry4 = mapValue; break;
                            case 4: _rpdoMappingWrappers[i].MappingEntry5 = mapValue; break;
                            case 5: _rpdoMappingWrappers[i].MappingEntry6 = mapValue; break;
                            case 6: _rpdoMappingWrappers[i].MappingEntry7 = mapValue; break;
                            case 7: _rpdoMappingWrappers[i].MappingEntry8 = mapValue; break;
                        }
                        if (mapValue != 0) rpdoMapCount = j + 1;
                    }
                    // Written after all eight entries so the grid shows the count next to the
                    // slots it was derived from.
                    _rpdoMappingWrappers[i].NumberOfMappedObjects = (uint)rpdoMapCount;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                if (canopenData.tpdos[i] != null)
                {
                    // The TPDO COB-ID is assigned straight to SubIndex1, with no Value member as
                    // on the RPDO side.
                    _tpdoCommWrappers[i].SubIndex1 = canopenData.tpdos[i].cobId;
                    _tpdoCommWrappers[i].SubIndex2 = canopenData.tpdos[i].transmissionType;
                    _tpdoCommWrappers[i].SubIndex3 = canopenData.tpdos[i].inhibitTime;
                    _tpdoCommWrappers[i].SubIndex5 = canopenData.tpdos[i].eventTimer;
                    _tpdoCommWrappers[i].SubIndex6 = canopenData.tpdos[i].syncStartValue;

                    // Same rule as for RPDOs: one more than the index of the last non-zero mapping
                    // slot.
                    int tpdoMapCount = 0;
                    for (int j = 0; j < 8; j++)
                    {
                        uint mapValue = canopenData.tpdos[i].mapping[j];
                        switch (j)
                        {
                            case 0: _tpdoMappingWrappers[i].MappingEntry1 = mapValue; break;
                            case 1: _tpdoMappingWrappers[i].MappingEntry2 = mapValue; break;
                            case 2: _tpdoMappingWrappers[i].MappingEntry3 = mapValue; break;
                            case 3: _tpdoMappingWrappers[i].MappingEntry4 = mapValue; break;
                            case 4: _tpdoMappingWrappers[i].MappingEntry5 = mapValue; break;
                            case 5: _tpdoMappingWrappers[i].MappingEntry6 = mapValue; break;
                            case 6: _tpdoMappingWrappers[i].MappingEntry7 = mapValue; break;
                            case 7: _tpdoMappingWrappers[i].MappingEntry8 = mapValue; break;
                        }
                        if (mapValue != 0) tpdoMapCount = j + 1;
                    }
                    _tpdoMappingWrappers[i].NumberOfMappedObjects = (uint)tpdoMapCount;
                }
            }

            // Motors are copied only where the canopen side has a DriveProfile. Nested members
            // such as PositionRangeLimit, GearRatio and HomingSpeeds must already be non-null on
            // the MotorParameters instance, because they are written without checks.
            for (int i = 0; i < 2; i++)
            {
                if (canopenData.motors[i] != null)
                {
                    DriveProfile src = canopenData.motors[i];
                    MotorParameters dst = _motors[i];

                    dst.QuickStopOptionCode = src.quickStopOptionCode;
                    dst.ShutdownOptionCode = src.shutdownOptionCode;
                    dst.DisableOperationOptionCode = src.disableOperationOptionCode;
                    dst.HaltOptionCode = src.haltOptionCode;
                    dst.FaultReactionOptionCode = src.faultReactionOptionCode;
                    dst.FollowingErrorWindow = src.followingErrorWindow;
                    dst.FollowingErrorTimeOut = src.followingErrorTimeOut;
                    dst.PositionWindow = src.positionWindow;
                    dst.PositionWindowTime = src.positionWindowTime;
                    // Min and Max are copied as given; nothing here checks that Min is not above
                    // Max.
                    dst.PositionRangeLimit.Min = src.positionRangeLimitMin;
                    dst.PositionRangeLimit.Max = src.positionRangeLimitMax;
                    dst.HomeOffset = src.homeOffset;
                    dst.Polarity = src.polarity;
                    dst.SoftwarePositionLimit.Min = src.softwarePositionLimitMin;
                    dst.SoftwarePositionLimit.Max = src.softwarePositionLimitMax;
                    dst.VelocityWindow = src.velocityWindow;
                    dst.VelocityWindowTime = src.velocityWindowTime;
                    dst.VelocityThreshold = src.velocityThreshold;
                    dst.MaxTorque = src.maxTorque;
                    // The source field is named maxCurrentDs402 while the grid property is
                    // MaxCurrent; save maps the same pair back.
                    dst.MaxCurrent = src.maxCurrentDs402;
                    dst.MotorRatedCurrent = src.motorRatedCurrent;
                    dst.MotorRatedTorque = src.motorRatedTorque;
                    dst.PositiveTorqueLimit = src.positiveTorqueLimit;
                    dst.NegativeTorqueLimit = src.negativeTorqueLimit;
                    // Encoder resolution, gear ratio and feed constant each store a numerator and
                    // a denominator as separate fields. Both halves are copied so the ratio stays
                    // intact, and a zero denominator passes through unchanged.
                    dst.PositionEncoderResolution.Increments = src.positionEncoderIncrements;
                    dst.PositionEncoderResolution.MotorRevolutions = src.positionMotorRevolutions;
                    dst.VelocityEncoderResolution.Increments = src.velocityEncoderIncrements;
                    dst.VelocityEncoderResolution.MotorRevolutions = src.velocityMotorRevolutions;
                    dst.GearRatio.MotorRevs = src.gearRatioMotorRevs;
                    dst.GearRatio.ShaftRevs = src.gearRatioShaftRevs;
                    dst.FeedConstant.Feed = src.feedConstantFeed;
                    dst.FeedConstant.ShaftRevs = src.feedConstantShaftRevs;
                    dst.HomingMethod = src.homingMethod;
                    dst.HomingSpeeds.SwitchSearch = src.homingSpeedSwitch;
                    dst.HomingSpeeds.ZeroSearch = src.homingSpeedZero;
                    dst.HomingAcceleration = src.homingAcceleration;
                    dst.PositionOffset = src.positionOffset;
                    dst.VelocityOffset = src.velocityOffset;
                    dst.TorqueOffset = src.torqueOffset;
                }
            }

            // The composite properties have no setters and raise no change notifications, so the
            // grid keeps showing old values until it is refreshed. Passing null skips the refresh
            // for callers that have no grid.
            if (propertyGrid != null)
                propertyGrid.Refresh();
        }

        /// <summary>
        /// Save data to CANopen data object
        /// </summary>
        public void SaveToCANopenData(canopen canopenData)
        {
            // The null check comes first, so nothing in the target changes on a null argument.
            if (canopenData == null)
                throw new ArgumentNullException("canopenData");

            // Scalars are written first and do not depend on any wrapper.
            canopenData.guardTime = GuardTime;
            canopenData.lifeTimeFactor = LifeTimeFactor;
            canopenData.cobIdEmcy = EmergencyCOBID;
            canopenData.producerHeartbeatTime = ProducerHeartbeatTime;

            // All eight heartbeat slots are written whatever NumberOfEntries says, so a value
            // beyond the count still reaches canopenData.
            canopenData.consumerHeartbeatTime[0] = _consumerHeartbeatTime.NodeIDAndTime1;
            canopenData.consumerHeartbeatTime[1] = _consumerHeartbeatTime.NodeIDAndTime2;
            canopenData.consumerHeartbeatTime[2] = _consumerHeartbeatTime.NodeIDAndTime3;
            canopenData.consumerHeartbeatTime[3] = _consumerHeartbeatTime.NodeIDAndTime4;
            canopenData.consumerHeartbeatTime[4] = _consumerHeartbeatTime.NodeIDAndTime5;
            canopenData.consumerHeartbeatTime[5] = _consumerHeartbeatTime.NodeIDAndTime6;
            canopenData.consumerHeartbeatTime[6] = _consumerHeartbeatTime.NodeIDAndTime7;
            canopenData.consumerHeartbeatTime[7] = _consumerHeartbeatTime.NodeIDAndTime8;

            // Same one-to-one copy as the load path, in the opposite direction.
            canopenData.serverSdoRxCobId = _serverSDO.RxCobId;
            canopenData.serverSdoTxCobId = _serverSDO.TxCobId;

            canopenData.clientSdo1RxCobId = _clientSDO1.RxCobId;
            canopenData.clientSdo1TxCobId = _clientSDO1.TxCobId;
            canopenData.clientSdo1NodeId = _clientSDO1.NodeId;

            // Only PDO slots already present in canopenData are written. This method never creates
            // PDO objects, so wrapper values for a null slot are not saved.
            for (int i = 0; i < 16; i++)
            {
                if (canopenData.rpdos[i] != null)
                {
                    canopenData.rpdos[i].cobId = _rpdoCommWrappers[i].SubIndex1.Value;
                    // The explicit casts narrow the wrapper values to the canopen field widths. If
                    // a wrapper property is wider, an out-of-range value keeps only its low bits
                    // in the default unchecked context; for example, 300 cast to byte gives 44,
                    // and 70000 cast to ushort gives 4464.
                    canopenData.rpdos[i].transmissionType = (byte)_rpdoCommWrappers[i].SubIndex2;
                    canopenData.rpdos[i].inhibitTime = (ushort)_rpdoCommWrappers[i].SubIndex3;
                    canopenData.rpdos[i].eventTimer = (ushort)_rpdoCommWrappers[i].SubIndex5;
                    canopenData.rpdos[i].syncStartValue = (byte)_rpdoCommWrappers[i].SubIndex6;

                    // Only the eight raw mapping slots are written back. NumberOfMappedObjects
                    // stays on this side, so editing the count in the grid has no effect on the
                    // saved data.
                    canopenData.rpdos[i].mapping[0] = _rpdoMappingWrappers[i].MappingEntry1;
                    canopenData.rpdos[i].mapping[1] = _rpdoMappingWrappers[i].MappingEntry2;
                    canopenData.rpdos[i].mapping[2] = _rpdoMappingWrappers[i].MappingEntry3;
                    canopenData.rpdos[i].mapping[3] = _rpdoMappingWrappers[i].MappingEntry4;
                    canopenData.rpdos[i].mapping[4] = _rpdoMappingWrappers[i].MappingEntry5;
                    canopenData.rpdos[i].mapping[5] = _rpdoMappingWrappers[i].MappingEntry6;
                    canopenData.rpdos[i].mapping[6] = _rpdoMappingWrappers[i].MappingEntry7;
                    canopenData.rpdos[i].mapping[7] = _rpdoMappingWrappers[i].MappingEntry8;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                if (canopenData.tpdos[i] != null)
                {
                    // Mirrors the RPDO save, with the COB-ID taken directly from SubIndex1 and the
                    // same narrowing casts on the other sub-indices.
                    canopenData.tpdos[i].cobId = _tpdoCommWrappers[i].SubIndex1;
                    canopenData.tpdos[i].transmissionType = (byte)_tpdoCommWrappers[i].SubIndex2;
                    canopenData.tpdos[i].inhibitTime = (ushort)_tpdoCommWrappers[i].SubIndex3;
                    canopenData.tpdos[i].eventTimer = (ushort)_tpdoCommWrappers[i].SubIndex5;
                    canopenData.tpdos[i].syncStartValue = (byte)_tpdoCommWrappers[i].SubIndex6;

                    // As for RPDOs, all eight slots are written and the mapped-object count is
                    // not.
                    canopenData.tpdos[i].mapping[0] = _tpdoMappingWrappers[i].MappingEntry1;
                    canopenData.tpdos[i].mapping[1] = _tpdoMappingWrappers[i].MappingEntry2;
                    canopenData.tpdos[i].mapping[2] = _tpdoMappingWrappers[i].MappingEntry3;
                    canopenData.tpdos[i].mapping[3] = _tpdoMappingWrappers[i].MappingEntry4;
                    canopenData.tpdos[i].mapping[4] = _tpdoMappingWrappers[i].MappingEntry5;
                    canopenData.tpdos[i].mapping[5] = _tpdoMappingWrappers[i].MappingEntry6;
                    canopenData.tpdos[i].mapping[6] = _tpdoMappingWrappers[i].MappingEntry7;
                    canopenData.tpdos[i].mapping[7] = _tpdoMappingWrappers[i].MappingEntry8;
                }
            }


            // Same null rule as for PDOs: a motor slot missing from canopenData is not created,
            // and its grid values are not saved.
            for (int i = 0; i < 2; i++)
            {
                if (canopenData.motors[i] != null)
                {
                    MotorParameters src = _motors[i];
                    DriveProfile dst = canopenData.motors[i];

                    dst.quickStopOptionCode = src.QuickStopOptionCode;
                    dst.shutdownOptionCode = src.ShutdownOptionCode;
                    dst.disableOperationOptionCode = src.DisableOperationOptionCode;
                    dst.haltOptionCode = src.HaltOptionCode;
                    dst.faultReactionOptionCode = src.FaultReactionOptionCode;
                    dst.followingErrorWindow = src.FollowingErrorWindow;
                    // FollowingErrorTimeOut, PositionWindowTime, VelocityWindowTime and
                    // VelocityThreshold are narrowed to ushort only on save. If the
                    // MotorParameters property is wider, a grid value above 65535 wraps; for
                    // example, 65536 saves as 0 and reloads as 0.
                    dst.followingErrorTimeOut = (ushort)src.FollowingErrorTimeOut;
                    dst.positionWindow = src.PositionWindow;
                    dst.positionWindowTime = (ushort)src.PositionWindowTime;
                    dst.positionRangeLimitMin = src.PositionRangeLimit.Min;
                    dst.positionRangeLimitMax = src.PositionRangeLimit.Max;
                    dst.homeOffset = src.HomeOffset;
                    dst.polarity = src.Polarity;
                    dst.softwarePositionLimitMin = src.SoftwarePositionLimit.Min;
                    dst.softwarePositionLimitMax = src.SoftwarePositionLimit.Max;
                    dst.velocityWindow = src.VelocityWindow;
                    dst.velocityWindowTime = (ushort)src.VelocityWindowTime;
                    dst.velocityThreshold = (ushort)src.VelocityThreshold;
                    dst.maxTorque = src.MaxTorque;
                    dst.maxCurrentDs402 = src.MaxCurrent;
                    dst.motorRatedCurrent = src.MotorRatedCurrent;
                    dst.motorRatedTorque = src.MotorRatedTorque;
                    dst.positiveTorqueLimit = src.PositiveTorqueLimit;
                    dst.negativeTorqueLimit = src.NegativeTorqueLimit;
                    // The numerator and denominator pairs go back in the same pairing as on load,
                    // so the two halves of a ratio never mix between encoder, gear and feed
                    // fields.
                    dst.positionEncoderIncrements = src.PositionEncoderResolution.Increments;
                    dst.positionMotorRevolutions = src.PositionEncoderResolution.MotorRevolutions;
                    dst.velocityEncoderIncrements = src.VelocityEncoderResolution.Increments;
                    dst.velocityMotorRevolutions = src.VelocityEncoderResolution.MotorRevolutions;
                    dst.gearRatioMotorRevs = src.GearRatio.MotorRevs;
                    dst.gearRatioShaftRevs = src.GearRatio.ShaftRevs;
                    dst.feedConstantFeed = src.FeedConstant.Feed;
                    dst.feedConstantShaftRevs = src.FeedConstant.ShaftRevs;
                    dst.homingMethod = src.HomingMethod;
                    dst.homingSpeedSwitch = src.HomingSpeeds.SwitchSearch;
                    dst.homingSpeedZero = src.HomingSpeeds.ZeroSearch;
                    dst.homingAcceleration = src.HomingAcceleration;
                    dst.positionOffset = src.PositionOffset;
                    dst.velocityOffset = src.VelocityOffset;
                    dst.torqueOffset = src.TorqueOffset;
                }
            }
        }

        #endregion
    }

    #endregion
}
