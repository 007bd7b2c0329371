/*
 * MotorParameters holds drive settings as typed properties, and the attributes from
 * System.ComponentModel tell a property grid how to label, group and edit each one. Grouped values
 * are held in wrapper objects, which the grid opens as sub-rows through ExpandableObjectConverter.
 * Option-code properties stay plain shorts, but their converters offer a drop-down of known codes
 * with texts. Each converter subclass passes a first code and a list of texts to
 * OptionCodeConverter, which builds a sorted table once in its constructor; the display, drop-down
 * and parsing methods all read that table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.ComponentModel;

namespace LorraVia
{
    public class MotorParameters
    {
        /// <summary>
        /// Every wrapper is created here, so each expandable entry already has an object to show
        /// before any value is loaded.
        /// </summary>
        public MotorParameters()
        {
            PositionRangeLimit = new PositionRangeLimitWrapper();
            SoftwarePositionLimit = new SoftwarePositionLimitWrapper();
            PositionEncoderResolution = new PositionEncoderResolutionWrapper();
            VelocityEncoderResolution = new VelocityEncoderResolutionWrapper();
            GearRatio = new GearRatioWrapper();
            FeedConstant = new FeedConstantWrapper();
            HomingSpeeds = new HomingSpeedsWrapper();
        }

        /// <summary>
        /// The setter accepts any short, not only codes from the converter's table; a code outside
        /// the table still shows in the grid, as its plain number.
        /// </summary>
        [DisplayName("Index 605Ah: Quick Stop Option Code")]
        [TypeConverter(typeof(QuickStopOptionCodeConverter))]
        [Category("State Machine Option Codes")]
        public short QuickStopOptionCode { get; set; }

        [DisplayName("Index 605Bh: Shutdown Option Code")]
        [TypeConverter(typeof(ShutdownOptionCodeConverter))]
        [Category("State Machine Option Codes")]
        public short ShutdownOptionCode { get; set; }

        [DisplayName("Index 605Ch: Disable Operation Option Code")]
        [TypeConverter(typeof(DisableOperationOptionCodeConverter))]
        [Category("State Machine Option Codes")]
        public short DisableOperationOptionCode { get; set; }

        [DisplayName("Index 605Dh: Halt Option Code")]
        [TypeConverter(typeof(HaltOptionCodeConverter))]
        [Category("State Machine Option Codes")]
        public short HaltOptionCode { get; set; }

        [DisplayName("Index 605Eh: Fault Reaction Option Code")]
        [TypeConverter(typeof(FaultReactionOptionCodeConverter))]
        [Category("State Machine Option Codes")]
        public short FaultReactionOptionCode { get; set; }

        [DisplayName("Index 6065h: Following Error Window")]
        [Category("Position Control")]
        public UInt32 FollowingErrorWindow { get; set; }

        [DisplayName("Index 6066h: Following Error Time Out")]
        [Category("Position Control")]
        public UInt32 FollowingErrorTimeOut { get; set; }

        [DisplayName("Index 6067h: Position Window")]
        [Category("Position Control")]
        public UInt32 PositionWindow { get; set; }

        [DisplayName("Index 6068h: Position Window Time")]
        [Category("Position Control")]
        public UInt32 PositionWindowTime { get; set; }

        /// <summary>
        /// ExpandableObjectConverter makes the grid show the wrapper's own public properties as
        /// child rows beneath this entry.
        /// </summary>
        [DisplayName("Index 607Bh: Position Range Limit")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Position Control")]
        public PositionRangeLimitWrapper PositionRangeLimit { get; set; }

        [DisplayName("Index 607Ch: Home Offset")]
        [Category("Position Control")]
        public Int32 HomeOffset { get; set; }

        [DisplayName("Index 607Eh: Polarity")]
        [Category("Position Control")]
        public byte Polarity { get; set; }

        [DisplayName("Index 607Dh: Software Position Limit")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Position Control")]
        public SoftwarePositionLimitWrapper SoftwarePositionLimit { get; set; }

        [DisplayName("Index 606Dh: Velocity Window")]
        [Category("Velocity Control")]
        public UInt32 VelocityWindow { get; set; }

        [DisplayName("Index 606Eh: Velocity Window Time")]
        [Category("Velocity Control")]
        public UInt32 VelocityWindowTime { get; set; }

        [DisplayName("Index 606Fh: Velocity Threshold")]
        [Category("Velocity Control")]
        public UInt32 VelocityThreshold { get; set; }

        [DisplayName("Index 6072h: Max Torque")]
        [Category("Torque/Current Control")]
        public ushort MaxTorque { get; set; }

        [DisplayName("Index 6073h: Max Current")]
        [Category("Torque/Current Control")]
        public ushort MaxCurrent { get; set; }

        [DisplayName("Index 6075h: Motor Rated Current")]
        [Category("Torque/Current Control")]
        public uint MotorRatedCurrent { get; set; }

        [DisplayName("Index 6076h: Motor Rated Torque")]
        [Category("Torque/Current Control")]
        public uint MotorRatedTorque { get; set; }

        [DisplayName("Index 60E0h: Positive Torque Limit")]
        [Category("Torque/Current Control")]
        public Int16 PositiveTorqueLimit { get; set; }

        [DisplayName("Index 60E1h: Negative Torque Limit")]
        [Category("Torque/Current Control")]
        public Int16 NegativeTorqueLimit { get; set; }

        [DisplayName("Index 608Fh: Position Encoder Resolution")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Encoder & Scaling")]
        public PositionEncoderResolutionWrapper PositionEncoderResolution { get; set; }

        [DisplayName("Index 6090h: Velocity Encoder Resolution")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Encoder & Scaling")]
        public VelocityEncoderResolutionWrapper VelocityEncoderResolution { get; set; }

        [DisplayName("Index 6091h: Gear Ratio")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Encoder & Scaling")]
        public GearRatioWrapper GearRatio { get; set; }

        [DisplayName("Index 6092h: Feed Constant")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Encoder & Scaling")]
        public FeedConstantWrapper FeedConstant { get; set; }

        /// <summary>
        /// Signed byte, so negative method numbers fit; the range is -128 to 127.
        /// </summary>
        [DisplayName("Index 6098h: Homing Method")]
        [Category("Homing")]
        public sbyte HomingMethod { get; set; }

        [DisplayName("Index 6099h: Homing Speeds")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("Homing")]
        public HomingSpeedsWrapper HomingSpeeds { get; set; }

        [DisplayName("Index 609Ah: Homing Acceleration")]
        [Category("Homing")]
        public UInt32 HomingAcceleration { get; set; }

        [DisplayName("Index 60B0h: Position Offset")]
        [Category("Offsets")]
        public Int32 PositionOffset { get; set; }

        [DisplayName("Index 60B1h: Velocity Offset")]
        [Category("Offsets")]
        public Int32 VelocityOffset { get; set; }

        [DisplayName("Index 60B2h: Torque Offset")]
        [Category("Offsets")]
        public Int16 TorqueOffset { get; set; }
    }

    /// <summary>
    /// Turns a stored option code into the choices shown in the grid and back. The grid offers a
    /// drop-down of the table's codes, each shown as "N: text"; a chosen "N: text" or a plain
    /// number converts back to that short. A code not in the table shows as its plain number, and
    /// any other text throws.
    /// </summary>
    public class OptionCodeConverter : Int16Converter
    {
        /// <summary>
        /// Keys come out of a SortedDictionary in ascending order, which sets the order of the
        /// drop-down entries.
        /// </summary>
        private readonly SortedDictionary<short, string> options = new SortedDictionary<short, string>();

        /// <summary>
        /// The texts belong to consecutive codes starting at firstCode.
        /// </summary>
        protected OptionCodeConverter(short firstCode, params string[] texts)
        {
            // The int sum is cast back to short. For example, HaltOptionCodeConverter passes 1 and
            // four texts, giving codes 1, 2, 3 and 4.
            for (int i = 0; i < texts.Length; i++)
                options.Add((short)(firstCode + i), texts[i]);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true is what makes the grid show a drop-down for these properties;
            // ConvertFrom still parses any number, so a code outside the list can also be typed.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The drop-down holds the codes themselves, and the grid shows each one as "N: text"
            // by passing it through ConvertTo.
            return new StandardValuesCollection(new List<short>(options.Keys));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Values that are not strings are left to Int16Converter.
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // Only the number before the colon counts, so the shown text need not be retyped.
            int colon = text.IndexOf(':');
            // Cutting at the first colon lets a drop-down choice come back as its code: "2: Slow
            // down on quick stop ramp" becomes "2", which parses to 2. Text without a colon, such
            // as " 3 ", is parsed whole after trimming.
            if (colon >= 0)
                text = text.Substring(0, colon);
            // Parsing always uses the invariant culture, and the culture argument is not used.
            // NumberStyles.Integer allows surrounding whitespace and a leading sign. Empty or
            // non-numeric text throws FormatException, and a number outside -32768 to 32767 throws
            // OverflowException, so the grid rejects the edit.
            return short.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            string text;
            // A text is added only when a short is being turned into a string and its code is in
            // the table. With the shutdown table, 1 becomes "1: Slow down with slow down ramp,
            // then disable drive function", while 5 falls through to the base converter and shows
            // as "5".
            if (destinationType == typeof(string) && value is short && options.TryGetValue((short)value, out text))
                return string.Format("{0}: {1}", value, text);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Index 605Ah (CiA 402).
    /// </summary>
    public class QuickStopOptionCodeConverter : OptionCodeConverter
    {
        /// <summary>
        /// The nine texts get codes 0 through 8; the last four add "stay in quick stop" to codes 1
        /// to 4.
        /// </summary>
        public QuickStopOptionCodeConverter()
            : base(0,
                "Disable drive function",
                "Slow down on slow down ramp",
                "Slow down on quick stop ramp",
                "Slow down on current limit",
                "Slow down on voltage limit",
                "Slow down on slow down ramp and stay in quick stop",
                "Slow down on quick stop ramp and stay in quick stop",
                "Slow down on current limit and stay in quick stop",
                "Slow down on voltage limit and stay in quick stop")
        {
        }
    }

    /// <summary>
    /// Index 605Bh (CiA 402).
    /// </summary>
    public class ShutdownOptionCodeConverter : OptionCodeConverter
    {
        /// <summary>
        /// Two choices only, codes 0 and 1. DisableOperationOptionCodeConverter inherits this
        /// constructor and so shows the same two.
        /// </summary>
        public ShutdownOptionCodeConverter()
            : base(0, "Disable drive function", "Slow down with slow down ramp, then disable drive function")
        {
        }
    }

    /// <summary>
    /// Index 605Ch (CiA 402): the same choices as shutdown, from its table.
    /// </summary>
    public class DisableOperationOptionCodeConverter : ShutdownOptionCodeConverter
    {
    }

    /// <summary>
    /// Index 605Dh (CiA 402): codes start at 1.
    /// </summary>
    public class HaltOptionCodeConverter : OptionCodeConverter
    {
        /// <summary>
        /// Starting at 1 gives codes 1 to 4, so a stored 0 is not in the table and shows as a plain
        /// "0".
        /// </summary>
        public HaltOptionCodeConverter()
            : base(1,
                "Slow down on slow down ramp",
                "Slow down on quick stop ramp",
                "Slow down on current limit",
                "Slow down on voltage limit")
        {
        }
    }

    /// <summary>
    /// Index 605Eh (CiA 402).
    /// </summary>
    public class FaultReactionOptionCodeConverter : OptionCodeConverter
    {
        /// <summary>
        /// The five texts get codes 0 through 4, matching the first five quick-stop choices without
        /// the stay variants.
        /// </summary>
        public FaultReactionOptionCodeConverter()
            : base(0,
                "Disable drive function",
                "Slow down on slow down ramp",
                "Slow down on quick stop ramp",
                "Slow down on current limit",
                "Slow down on voltage limit")
        {
        }
    }
}
