/*
 * Defines a settings tree that is saved to and loaded from an XML file with XmlSerializer.
 * device_settings is the root: it holds scalars, small arrays, two MixerConfig objects with
 * 32-element arrays, and a canopen object whose constructor fills 16 receive PDO, 16 transmit PDO
 * and two DriveProfile entries. Save serializes the whole graph through a StreamWriter. The static
 * Load reads it back through an XmlReader that refuses DTDs and resolves no external resources.
 * Only public fields take part, and every class keeps a public parameterless constructor, which
 * XmlSerializer needs to create each object on Load.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace LorraVia
{
    /// <summary>
    /// Each array starts with 32 slots. On Load, XmlSerializer replaces an array with a new one
    /// built from the elements in the file, so its length then follows the file, not this
    /// initializer.
    /// </summary>
    public class MixerConfig
    {
        public byte Mixing;
        public byte PriorityLevel1 = 0x00;
        public byte PriorityLevel2 = 0x00;
        public byte PriorityLevel3 = 0x00;

        public uint[] Timeout = new uint[32];
        public uint[] Rate = new uint[32];
        public byte[] InputMode = new byte[32];

        public int[] MinRange = new int[32];
        public int[] MaxRange = new int[32];
        public int[] CenterRange = new int[32];
        public uint[] DeadBand = new uint[32];
        public int[] PowerExp = new int[32];
        public int[] minout = new int[32];
        public int[] maxout = new int[32];
        public uint[] PowerMin = new uint[32];
        public uint[] Potentiometer = new uint[32];
        public uint[] MinAction = new uint[32];
        public uint[] MaxAction = new uint[32];
        public byte[] LowPass = new byte[32];
        public byte[] ControlMode = new byte[32];
        public byte[] ControlTarget = new byte[32];
        public int[] LoadHome = new int[32];

        public int[] command = new int[32];
        public int[] position = new int[32];
        public int[] percent = new int[32];
        public int[] speed = new int[32];
        public int[] speeds = new int[32];
    }

    /// <summary>
    /// XmlType renames the type in XML, so items of the canopen.motors array are written as ds402
    /// elements instead of DriveProfile.
    /// </summary>
    [XmlType("ds402")]
    public class DriveProfile
    {
        public short quickStopOptionCode;
        public short shutdownOptionCode;
        public short disableOperationOptionCode;
        public short haltOptionCode;
        public short faultReactionOptionCode;
        public uint followingErrorWindow;
        public ushort followingErrorTimeOut;
        public uint positionWindow;
        public ushort positionWindowTime;
        public int positionRangeLimitMin;
        public int positionRangeLimitMax;
        public int homeOffset;
        public byte polarity;
        public int softwarePositionLimitMin;
        public int softwarePositionLimitMax;
        public uint velocityWindow;
        public ushort velocityWindowTime;
        public ushort velocityThreshold;
        public ushort maxTorque;
        public ushort maxCurrentDs402;
        public uint motorRatedCurrent;
        public uint motorRatedTorque;
        public short positiveTorqueLimit;
        public short negativeTorqueLimit;
        public uint positionEncoderIncrements;
        public uint positionMotorRevolutions;
        public uint velocityEncoderIncrements;
        public uint velocityMotorRevolutions;
        public uint gearRatioMotorRevs;
        public uint gearRatioShaftRevs;
        public uint feedConstantFeed;
        public uint feedConstantShaftRevs;
        public uint maxMotorSpeed;
        public sbyte homingMethod;
        public uint homingSpeedSwitch;
        public uint homingSpeedZero;
        public uint homingAcceleration;
        public int positionOffset;
        public int velocityOffset;
        public short torqueOffset;
    }

    /// <summary>
    /// Same fields as TransmitPdo. The distinct XmlType names make items of canopen.rpdos appear as
    /// rpdo elements and those of tpdos as tpdo.
    /// </summary>
    [XmlType("rpdo")]
    public class ReceivePdo
    {
        public uint cobId;
        public byte transmissionType;
        public ushort inhibitTime;
        public ushort eventTimer;
        public byte syncStartValue;
        /// <summary>
        /// Eight mapping entries per PDO. Like every array here, its length after Load follows the
        /// file.
        /// </summary>
        public uint[] mapping = new uint[8];
    }

    [XmlType("tpdo")]
    public class TransmitPdo
    {
        public uint cobId;
        public byte transmissionType;
        public ushort inhibitTime;
        public ushort eventTimer;
        public byte syncStartValue;
        public uint[] mapping = new uint[8];
    }

    public class canopen
    {
        public ushort guardTime;
        public byte lifeTimeFactor;
        public uint cobIdEmcy;
        public ushort producerHeartbeatTime;
        public uint serverSdoRxCobId;
        public uint serverSdoTxCobId;
        public uint clientSdo1RxCobId;
        public uint clientSdo1TxCobId;
        public byte clientSdo1NodeId;
        public uint[] consumerHeartbeatTime = new uint[8];
        public ReceivePdo[] rpdos = new ReceivePdo[16];
        public TransmitPdo[] tpdos = new TransmitPdo[16];
        public DriveProfile[] motors = new DriveProfile[2];

        /// <summary>
        /// Fills every slot of rpdos, tpdos and motors, so a new object has no null entries and
        /// callers can set fields such as rpdos[3].cobId directly. XmlSerializer also runs this
        /// constructor on Load before applying the file's values, so an array absent from the file
        /// keeps these default objects.
        /// </summary>
        public canopen()
        {
            for (int x = 0; x < 16; x++)
                rpdos[x] = new ReceivePdo();

            for (int x = 0; x < 16; x++)
                tpdos[x] = new TransmitPdo();

            motors[0] = new DriveProfile();
            motors[1] = new DriveProfile();
        }
    }

    public class device_settings
    {
        /// <summary>
        /// Private, so XmlSerializer neither writes nor reads it, and it keeps this initializer in
        /// every instance.
        /// </summary>
        private string title = "Telbelio Motor Controller Settings";
        public string serialnumber = "";

        public double timeout;
        public double minmainv;
        public double maxmainv;
        public double automaxmainoffset = 0.0;
        public double minlogicv;
        public double maxlogicv;
        public ushort bits;
        /// <summary>
        /// XmlArray shortens the element names of these gain arrays to p, i and d in the file,
        /// while the other arrays are written under their field names.
        /// </summary>
        [XmlArray("p")]
        public double[] ProportionalGains = new double[2];
        [XmlArray("i")]
        public double[] IntegralGains = new double[2];
        [XmlArray("d")]
        public double[] DerivativeGains = new double[2];
        public uint[] qpps = new uint[2];
        public uint[] errorlimit = new uint[2];
        public double[] posp = new double[2];
        public double[] posi = new double[2];
        public double[] posd = new double[2];
        public uint[] imax = new uint[2];
        public uint[] deadzone = new uint[2];
        public int[] min = new int[2];
        public int[] max = new int[2];
        public uint[] poserrorlimit = new uint[2];
        public byte[] encodermode = new byte[2];
        public double[] mincurrent = new double[2];
        public double[] maxcurrent = new double[2];
        public double[] defaultspeed = new double[2];
        public double[] defaultaccel = new double[2];
        public double[] defaultdecel = new double[2];

        public byte s3mode;
        public byte s4mode;
        public byte s5mode = 0;
        public byte[] doutmode = new byte[2];

        public byte s1mindeadband = 0;
        public byte s1maxdeadband = 0;
        public ushort s1minlimit;
        public ushort s1maxlimit;
        public ushort s1center;
        public ushort s1min;
        public ushort s1max;

        public byte s2mindeadband = 0;
        public byte s2maxdeadband = 0;
        public ushort s2maxlimit;
        public ushort s2minlimit;
        public ushort s2center;
        public ushort s2min;
        public ushort s2max;

        /// <summary>
        /// Seven entries, unlike the two-element arrays around it.
        /// </summary>
        public double[] auxduty = new double[7];
        public byte nodeid;
        public byte address;
        public uint[] autotimeout = new uint[2];
        /// <summary>
        /// Written as l and r elements in the file.
        /// </summary>
        [XmlArray("l")]
        public double[] LowLimits = new double[2];
        [XmlArray("r")]
        public double[] RangeLimits = new double[2];
        public byte[] pwmmode = new byte[2];
        public byte[] pwmidle = new byte[2];
        public byte[] pwmidlemode = new byte[2];
        public uint scriptauto = 0;
        public byte estoplock = 0;

        /// <summary>
        /// Two separate MixerConfig instances with the same layout, each serialized as a nested
        /// element under its field name.
        /// </summary>
        public MixerConfig signal_data = new MixerConfig();
        public MixerConfig stream_data = new MixerConfig();

        public canopen canopen = new canopen();

        /// <summary>
        /// Creates or overwrites FileName and writes the whole object graph, nested mixer and
        /// canopen data included, as XML. The file's earlier contents are gone as soon as the
        /// writer opens it.
        /// </summary>
        public void Save(String FileName)
        {
            // A bad path or denied access throws to the caller.
            using (StreamWriter wr = new StreamWriter(FileName))
            {
                // Serialization errors are passed on to the caller, since the file may by then be
                // empty or partly written.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                serializer.Serialize(wr, this);
                wr.Flush();
            }
        }

        /// <summary>
        /// Reads a file written by Save and returns a new instance. Members missing from the file
        /// keep the values set by field initializers and constructors, and a missing or malformed
        /// file throws to the caller.
        /// </summary>
        public static device_settings Load(String FileName)
        {
            using (FileStream fs = File.OpenRead(FileName))
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // A DOCTYPE in the file makes the reader throw rather than process it. With no
                // resolver, no external entity or schema is fetched.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(fs, readerSettings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(device_settings));
                    return serializer.Deserialize(reader) as device_settings;
                }
            }
        }
    }
}
