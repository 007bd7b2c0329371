/*
 * Wrapper classes hold the sub-indices of one object-dictionary record each (PDO communication and
 * mapping, SDO, heartbeat and drive parameters) as public properties, and System.ComponentModel
 * attributes group, label and describe those properties for a property grid. The
 * ExpandableObjectConverter on every class lets a record appear as one row that opens into its
 * sub-indices, and the collapsed row shows that class's ToString summary. HexadecimalConverter is
 * attached to COB-IDs, mapping entries and heartbeat entries, so they are shown and typed as 0x
 * plus eight hex digits, while counts, times and drive values use the default decimal converters.
 * RPDOCommWrapper is the only class that nests another wrapper, COBIDWrapper, for its COB-ID. All
 * properties are plain auto-properties with no range checks, so whatever code loads or saves a
 * record reads and writes them directly.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace LorraVia
{
    /// <summary>
    /// Shows a UInt32 as 0x and eight uppercase hex digits, and turns typed hex back into a UInt32,
    /// with or without the 0x prefix and in either case. Text that is not hex throws, so the grid
    /// shows its error and keeps the old value.
    /// </summary>
    public class HexadecimalConverter : UInt32Converter
    {
        /// <summary>
        /// Strings are parsed here and any other input type goes to UInt32Converter; the culture
        /// argument is ignored in favour of the invariant culture. Example: " 0X1a0 " is trimmed to
        /// "0X1a0", the prefix test ignores case and strips it to "1a0", and parsing returns 416.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // Trimming is needed because AllowHexSpecifier alone permits no leading or trailing
            // white space, so a pasted " 0x10" would otherwise fail.
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            // An empty remainder (input "0x" or blank) or a sign throws FormatException, and more
            // than eight significant hex digits throws OverflowException, since the result must
            // fit in 32 bits.
            return UInt32.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only a UInt32 going to a string is formatted here; any other value or destination type
        /// uses the base UInt32 conversion.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // X8 pads to exactly eight uppercase digits, so 416 becomes "0x000001A0" and
            // 0x80000181 stays "0x80000181"; the width never varies because a UInt32 has at most
            // eight hex digits.
            if (destinationType == typeof(string) && value is UInt32)
                return string.Format("0x{0:X8}", value);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    // RPDO COB-ID (sub-index 1 of 0x1400-0x140F)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class COBIDWrapper
    {
        /// <summary>
        /// The full 32-bit value, flag bits 29-31 included, as for the TPDO COB-ID.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("COB-ID"),
         Description("Communication Object ID (32-bit configuration), bit 31: PDO invalid.\n" +
                     "Default RPDO CAN-IDs: 0x200/0x300/0x400/0x500 + Node-ID."),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 Value { get; set; }

        /// <summary>
        /// Gives the collapsed row text for this nested object inside the RPDO record, using the
        /// same 0x and eight-digit form as the converter so both views match.
        /// </summary>
        public override string ToString()
        {
            return string.Format("0x{0:X8}", Value);
        }
    }

    // RPDO Communication Parameters (0x1400-0x140F)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RPDOCommWrapper
    {
        /// <summary>
        /// The COB-ID object is made here and never replaced, so load and save can reach
        /// SubIndex1.Value at once.
        /// </summary>
        public RPDOCommWrapper()
        {
            // With a private setter, this is the only assignment of SubIndex1, so it is never null
            // and RPDOCommWrapper.ToString can dereference it without a check.
            SubIndex1 = new COBIDWrapper();
        }

        /// <summary>
        /// Unlike the TPDO record, the COB-ID here is a nested object, so the grid shows an
        /// expandable node whose single child, Value, is edited in hex. The private setter means
        /// the grid edits that child in place rather than replacing the object.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("Sub-index 1: COB-ID"),
         Description("Communication Object ID of the received PDO.\n" +
                     "Default RPDO CAN-IDs: 0x200/0x300/0x400/0x500 + Node-ID."),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(ExpandableObjectConverter))]
        public COBIDWrapper SubIndex1 { get; private set; }

        /// <summary>
        /// RefreshProperties.All makes the grid re-read every property after an edit, which is what
        /// keeps the parent row's ToString summary current. Nothing limits this value to 0-255; any
        /// UInt32 the default converter parses is stored.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("Sub-index 2: Transmission Type"),
         Description("When received data takes effect (0-255):\n" +
                     "0-240: at the next SYNC; 254/255: at once (event-driven)."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex2 { get; set; }

        /// <summary>
        /// Edited in decimal because no hex converter is attached; a value of 10 means 10 × 0.1 ms
        /// = 1 ms.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("Sub-index 3: Inhibit Time"),
         Description("Value in units of 100 microseconds (0.1 ms)."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex3 { get; set; }

        /// <summary>
        /// Edited in decimal milliseconds; 0 stores and prints as 0 like any other value, since
        /// nothing here acts on the timer.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("Sub-index 5: Event Timer"),
         Description("Deadline in milliseconds for the next RPDO; 0 disables it."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex5 { get; set; }

        /// <summary>
        /// Declared as UInt32, so values above 240 are accepted by the setter; the range in the
        /// description is not enforced here.
        /// </summary>
        [CategoryAttribute("RPDO Communication Parameters"),
         DisplayName("Sub-index 6: SYNC Start Value"),
         Description("Synchronization start value (0-240)."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex6 { get; set; }

        /// <summary>
        /// Example: COB-ID 0x201, type 255, inhibit 0, timer 100, start 0 gives "0x00000201, 255,
        /// 0, 100, 0", which is the text shown on the collapsed RPDO row.
        /// </summary>
        public override string ToString()
        {
            // The same summary as the TPDO wrapper: the COB-ID in hex, the rest in decimal.
            return string.Format("0x{0:X8}, {1}, {2}, {3}, {4}",
                SubIndex1.Value, SubIndex2, SubIndex3, SubIndex5, SubIndex6);
        }
    }

    // TPDO Communication Parameters (0x1800-0x180F)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TPDOCommWrapper
    {
        /// <summary>
        /// A flat UInt32 with the hex converter, so the grid shows one editable hex field instead
        /// of a nested node. Example from the bit layout: TPDO1 for node 1 is 0x180 + 1 = 0x181,
        /// and setting bit 31 to mark it invalid gives 0x80000181.
        /// </summary>
        [CategoryAttribute("TPDO Communication Parameters"),
         DisplayName("Sub-index 1: COB-ID"),
         Description("Communication Object ID (32-bit configuration)\n" +
                     "Bit 31: PDO valid (0) or invalid (1)\n" +
                     "Bit 30: RTR allowed (0) or not allowed (1) - rarely used\n" +
                     "Bit 29: Frame type - 11-bit (0) or 29-bit (1) CAN-ID\n" +
                     "Bits 10-0: CAN-ID value (11-bit standard identifier)\n" +
                     "Default TPDO CAN-IDs:\n" +
                     "• TPDO1: 0x180 + Node-ID\n" +
                     "• TPDO2: 0x280 + Node-ID\n" +
                     "• TPDO3: 0x380 + Node-ID\n" +
                     "• TPDO4: 0x480 + Node-ID\n" +
                     "Lower CAN-IDs have higher priority on the bus."),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 SubIndex1 { get; set; }

        /// <summary>
        /// Stored as typed in decimal; values outside 0-255, or codes between 241 and 251, are not
        /// rejected by this property.
        /// </summary>
        [CategoryAttribute("TPDO Communication Parameters"),
         DisplayName("Sub-index 2: Transmission Type"),
         Description("Defines when the TPDO is transmitted (0-255)\n" +
                     "Synchronous modes (triggered by SYNC message):\n" +
                     "• 0: Acyclic synchronous - transmit after next SYNC if data changed\n" +
                     "• 1-240: Cyclic synchronous - transmit every N SYNC messages\n" +
                     "RTR modes:\n" +
                     "• 252: RTR-only synchronous\n" +
                     "• 253: RTR-only asynchronous\n" +
                     "Asynchronous modes (event-driven, transmit immediately):\n" +
                     "• 254: Event-driven (manufacturer-specific)\n" +
                     "• 255: Event-driven (device profile-specific)\n" +
                     "Most common: 255 for change-of-state transmission or 1 for every SYNC."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex2 { get; set; }

        /// <summary>
        /// A value of 100 means 100 × 0.1 ms = 10 ms; the 0-65535 range in the description is not
        /// checked, since the property is a full UInt32.
        /// </summary>
        [CategoryAttribute("TPDO Communication Parameters"),
         DisplayName("Sub-index 3: Inhibit Time"),
         Description("Minimum time delay between consecutive TPDO transmissions.\n" +
                     "Value in units of 100 microseconds (0.1 ms)\n" +
                     "Range: 0-65535 (0 to 6553.5 ms)\n" +
                     "Purpose: Prevents bus overload from too-frequent PDO transmissions\n" +
                     "Example values:\n" +
                     "• 0: No inhibit (transmit immediately on every change)\n" +
                     "• 10: 1 ms minimum between transmissions\n" +
                     "• 100: 10 ms minimum between transmissions\n" +
                     "Critical for event-driven asynchronous TPDOs (types 254/255)\n" +
                     "to prevent bus saturation from rapidly changing values."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex3 { get; set; }

        /// <summary>
        /// Example: 1000 here with type 255 means the TPDO goes out at least once a second; the
        /// property only stores the number.
        /// </summary>
        [CategoryAttribute("TPDO Communication Parameters"),
         DisplayName("Sub-index 5: Event Timer"),
         Description("Periodic transmission interval for asynchronous TPDOs.\n" +
                     "Value in milliseconds (ms)\n" +
                     "Range: 0-65535 ms\n" +
                     "Purpose: Ensures periodic TPDO transmission even without data changes\n" +
                     "Behavior:\n" +
                     "• 0: Disabled - TPDO only sent on data change\n" +
                     "• >0: TPDO sent at least every N ms, even if data unchanged\n" +
                     "Example values:\n" +
                     "• 100: Transmit at least every 100ms\n" +
                     "• 1000: Transmit at least every 1 second\n" +
                     "Only active for asynchronous transmission types (254/255)\n" +
                     "Provides heartbeat functionality for PDO data."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex5 { get; set; }

        /// <summary>
        /// Edited in decimal, with the same lack of a 0-240 bound as the RPDO start value.
        /// </summary>
        [CategoryAttribute("TPDO Communication Parameters"),
         DisplayName("Sub-index 6: SYNC Start Value"),
         Description("Synchronization start value for synchronous TPDOs.\n" +
                     "Range: 0-240\n" +
                     "Purpose: Determines which SYNC message triggers the first TPDO transmission\n" +
                     "Behavior:\n" +
                     "• 0: Disabled - TPDO transmits according to transmission type\n" +
                     "• 1-240: TPDO starts transmitting when SYNC counter matches this value\n" +
                     "Only applicable when transmission type is 1-240 (synchronous)\n" +
                     "Used to stagger multiple device transmissions and distribute bus load\n" +
                     "across SYNC cycles for optimal network performance."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 SubIndex6 { get; set; }

        /// <summary>
        /// SubIndex1 is formatted directly because it is a plain UInt32 here; COB-ID 0x181, type 1,
        /// and zeros elsewhere give "0x00000181, 1, 0, 0, 0".
        /// </summary>
        public override string ToString()
        {
            return string.Format("0x{0:X8}, {1}, {2}, {3}, {4}",
                SubIndex1, SubIndex2, SubIndex3, SubIndex5, SubIndex6);
        }
    }

    // RPDO Mapping Parameters (0x1600-0x160F) - Receive
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RPDOMappingWrapper
    {
        /// <summary>
        /// Kept in decimal and independent of the entries: setting it to 2 does not clear or hide
        /// entries 3-8, and ToString prints all eight regardless.
        /// </summary>
        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 0: Number of Mapped Objects"),
         Description("Number of objects currently mapped to this RPDO (0-8)\n" +
                     "Valid range: 0 to 8\n" +
                     "• 0: RPDO has no mapped objects (disabled)\n" +
                     "• 1-8: Number of active mapping entries\n" +
                     "Total mapped data must not exceed 8 bytes (64 bits)\n" +
                     "Set to 0 before modifying mappings, then update to new count."),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 NumberOfMappedObjects { get; set; }

        /// <summary>
        /// Worked budget: 0x60400010 maps 0x10 = 16 bits, so two such entries use 32 of the 64
        /// bits; two entries ending in 0x20 (32 bits each) already fill all 8 bytes. The code does
        /// not total these lengths.
        /// </summary>
        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 1: Mapping Entry 1"),
         Description("First mapping entry (32-bit value)\n" +
                     "Structure: [Index (16-bit)][Sub-index (8-bit)][Length in bits (8-bit)]\n" +
                     "Bits 31-16: Object dictionary index\n" +
                     "Bits 15-8: Object dictionary sub-index\n" +
                     "Bits 7-0: Data length in bits (8, 16, 32, etc.)\n" +
                     "Example: 0x60400010\n" +
                     "• Index: 0x6040 (Controlword)\n" +
                     "• Sub-index: 0x00\n" +
                     "• Length: 0x10 (16 bits)\n" +
                     "The received PDO data is written to these object dictionary entries."),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry1 { get; set; }

        /// <summary>
        /// Entries 2-8 carry no Description or RefreshProperties, so the grid's help pane is blank
        /// for them, but they use the same index, sub-index and length layout as entry 1.
        /// </summary>
        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 2: Mapping Entry 2"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry2 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 3: Mapping Entry 3"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry3 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 4: Mapping Entry 4"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry4 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 5: Mapping Entry 5"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry5 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 6: Mapping Entry 6"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry6 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 7: Mapping Entry 7"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry7 { get; set; }

        [CategoryAttribute("RPDO Mapping Parameters"),
         DisplayName("Sub-index 8: Mapping Entry 8"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry8 { get; set; }

        /// <summary>
        /// Example: count 1 with entry 1 = 0x60400010 and the rest zero gives "1, 0x60400010,
        /// 0x00000000, 0x00000000, 0x00000000, 0x00000000, 0x00000000, 0x00000000, 0x00000000".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, 0x{1:X8}, 0x{2:X8}, 0x{3:X8}, 0x{4:X8}, 0x{5:X8}, 0x{6:X8}, 0x{7:X8}, 0x{8:X8}",
                NumberOfMappedObjects,
                MappingEntry1, MappingEntry2, MappingEntry3, MappingEntry4,
                MappingEntry5, MappingEntry6, MappingEntry7, MappingEntry8);
        }
    }

    // TPDO Mapping Parameters (0x1A00-0x1A0F) - Transmit
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TPDOMappingWrapper
    {
        /// <summary>
        /// Same shape as the RPDO mapping record: a decimal count followed by eight hex mapping
        /// entries, with the count not tied to which entries hold data.
        /// </summary>
        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 0: Number of Mapped Objects"),
         Description("Number of objects currently mapped to this TPDO (0-8)"),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 NumberOfMappedObjects { get; set; }

        /// <summary>
        /// Each entry packs index, sub-index and bit length into 32 bits as described on the RPDO
        /// mapping entries, and is shown and typed in hex.
        /// </summary>
        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 1: Mapping Entry 1"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry1 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 2: Mapping Entry 2"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry2 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 3: Mapping Entry 3"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry3 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 4: Mapping Entry 4"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry4 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 5: Mapping Entry 5"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry5 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 6: Mapping Entry 6"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry6 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 7: Mapping Entry 7"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry7 { get; set; }

        [CategoryAttribute("TPDO Mapping Parameters"),
         DisplayName("Sub-index 8: Mapping Entry 8"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 MappingEntry8 { get; set; }

        /// <summary>
        /// Same format as the RPDO mapping summary, so a count of 0 with all entries zero reads "0"
        /// followed by eight "0x00000000" fields.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, 0x{1:X8}, 0x{2:X8}, 0x{3:X8}, 0x{4:X8}, 0x{5:X8}, 0x{6:X8}, 0x{7:X8}, 0x{8:X8}",
                NumberOfMappedObjects,
                MappingEntry1, MappingEntry2, MappingEntry3, MappingEntry4,
                MappingEntry5, MappingEntry6, MappingEntry7, MappingEntry8);
        }
    }

    // Consumer Heartbeat Time (0x1016)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ConsumerHeartbeatTimeWrapper
    {
        /// <summary>
        /// Shown in decimal; the eight NodeIDAndTime properties always exist, so this count only
        /// records how many of them are meant to be in use.
        /// </summary>
        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 0: Number of Entries"),
         Description("Number of nodes to monitor via heartbeat (0-8)"),
         RefreshProperties(RefreshProperties.All)]
        public UInt32 NumberOfEntries { get; set; }

        /// <summary>
        /// Each sub-index is kept as one raw 32-bit value edited in hex; the code does not split it
        /// into separate node and time fields.
        /// </summary>
        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 1: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime1 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 2: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime2 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 3: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime3 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 4: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime4 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 5: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime5 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 6: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime6 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 7: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime7 { get; set; }

        [CategoryAttribute("Heartbeat Monitoring"),
         DisplayName("Sub-index 8: Node-ID and Time"),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 NodeIDAndTime8 { get; set; }

        /// <summary>
        /// Prints the count in decimal and all eight raw entries in hex, in sub-index order,
        /// whatever the count is.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, 0x{1:X8}, 0x{2:X8}, 0x{3:X8}, 0x{4:X8}, 0x{5:X8}, 0x{6:X8}, 0x{7:X8}, 0x{8:X8}",
                NumberOfEntries,
                NodeIDAndTime1, NodeIDAndTime2, NodeIDAndTime3, NodeIDAndTime4,
                NodeIDAndTime5, NodeIDAndTime6, NodeIDAndTime7, NodeIDAndTime8);
        }
    }

    // Server SDO Parameters (0x1200)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ServerSDOWrapper
    {
        /// <summary>
        /// Example: for node 5 the default is 0x600 + 5 = 0x605, shown as 0x00000605.
        /// </summary>
        [CategoryAttribute("Server SDO Parameters"),
         DisplayName("Sub-index 1: Rx COB-ID"),
         Description("CAN-ID for receiving SDO requests (server receives from client).\n" +
                     "Default: 0x600 + Node-ID"),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 RxCobId { get; set; }

        /// <summary>
        /// Example: for node 5 the default is 0x580 + 5 = 0x585, shown as 0x00000585.
        /// </summary>
        [CategoryAttribute("Server SDO Parameters"),
         DisplayName("Sub-index 2: Tx COB-ID"),
         Description("CAN-ID for transmitting SDO responses (server sends to client).\n" +
                     "Default: 0x580 + Node-ID"),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 TxCobId { get; set; }

        /// <summary>
        /// The two IDs are labelled because both use the same hex form; node 5 defaults give "Rx:
        /// 0x00000605, Tx: 0x00000585".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Rx: 0x{0:X8}, Tx: 0x{1:X8}", RxCobId, TxCobId);
        }
    }

    // Client SDO Parameters (0x1280+)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientSDOWrapper
    {
        /// <summary>
        /// The mirror of the server record: the client receives on the server's Tx ID, so for
        /// remote node 5 the default is 0x585.
        /// </summary>
        [CategoryAttribute("Client SDO Parameters"),
         DisplayName("Sub-index 1: Rx COB-ID"),
         Description("CAN-ID for receiving SDO responses (client receives from server).\n" +
                     "Default: 0x580 + Remote Node-ID"),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 RxCobId { get; set; }

        /// <summary>
        /// And the client sends on the server's Rx ID, 0x600 + 5 = 0x605 for remote node 5.
        /// </summary>
        [CategoryAttribute("Client SDO Parameters"),
         DisplayName("Sub-index 2: Tx COB-ID"),
         Description("CAN-ID for transmitting SDO requests (client sends to server).\n" +
                     "Default: 0x600 + Remote Node-ID"),
         RefreshProperties(RefreshProperties.All),
         TypeConverter(typeof(HexadecimalConverter))]
        public UInt32 TxCobId { get; set; }

        /// <summary>
        /// A byte, so the grid accepts 0-255 in decimal; the 1-127 range in the description is not
        /// checked, and the COB-IDs above are not derived from this value.
        /// </summary>
        [CategoryAttribute("Client SDO Parameters"),
         DisplayName("Sub-index 3: Node-ID"),
         Description("Node-ID of remote server for Client SDO.\n" +
                     "Range: 1-127"),
         RefreshProperties(RefreshProperties.All)]
        public byte NodeId { get; set; }

        /// <summary>
        /// Example: remote node 5 with defaults gives "Node: 5, Rx: 0x00000585, Tx: 0x00000605".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Node: {0}, Rx: 0x{1:X8}, Tx: 0x{2:X8}",
                NodeId, RxCobId, TxCobId);
        }
    }

    // Object 0x607B - Position Range Limit
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PositionRangeLimitWrapper
    {
        /// <summary>
        /// Signed 32-bit and edited in decimal through the default Int32 converter, so negative
        /// positions can be typed; nothing enforces Min not above Max.
        /// </summary>
        [CategoryAttribute("Position Range Limit"),
         DisplayName("Sub-index 1: Minimum")]
        public Int32 Min { get; set; }

        [CategoryAttribute("Position Range Limit"),
         DisplayName("Sub-index 2: Maximum")]
        public Int32 Max { get; set; }

        /// <summary>
        /// Example: Min -100000, Max 100000 gives "Min: -100000, Max: 100000".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Min: {0}, Max: {1}", Min, Max);
        }
    }

    // Object 0x607D - Software Position Limit
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SoftwarePositionLimitWrapper
    {
        /// <summary>
        /// Same signed decimal editing as the range limit, and again Min and Max are not checked
        /// against each other or against the range limit.
        /// </summary>
        [CategoryAttribute("Software Position Limit"),
         DisplayName("Sub-index 1: Minimum")]
        public Int32 Min { get; set; }

        [CategoryAttribute("Software Position Limit"),
         DisplayName("Sub-index 2: Maximum")]
        public Int32 Max { get; set; }

        /// <summary>
        /// Uses the same summary format as PositionRangeLimitWrapper, so the two rows can only be
        /// told apart by their labels in the grid.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Min: {0}, Max: {1}", Min, Max);
        }
    }

    // Object 0x608F - Position Encoder Resolution
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PositionEncoderResolutionWrapper
    {
        /// <summary>
        /// Together with MotorRevolutions this forms a ratio kept as two integers; nothing divides
        /// them here, so a zero in either simply displays.
        /// </summary>
        [CategoryAttribute("Position Encoder Resolution"),
         DisplayName("Sub-index 1: Encoder Increments")]
        public UInt32 Increments { get; set; }

        [CategoryAttribute("Position Encoder Resolution"),
         DisplayName("Sub-index 2: Motor Revolutions")]
        public UInt32 MotorRevolutions { get; set; }

        /// <summary>
        /// Example: 4096 increments per 1 revolution gives "4096 inc / 1 rev".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} inc / {1} rev", Increments, MotorRevolutions);
        }
    }

    // Velocity Encoder Resolution
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class VelocityEncoderResolutionWrapper
    {
        /// <summary>
        /// Same two-integer ratio as the position encoder resolution, edited in decimal.
        /// </summary>
        [CategoryAttribute("Velocity Encoder Resolution"),
         DisplayName("Sub-index 1: Encoder Increments")]
        public UInt32 Increments { get; set; }

        [CategoryAttribute("Velocity Encoder Resolution"),
         DisplayName("Sub-index 2: Motor Revolutions")]
        public UInt32 MotorRevolutions { get; set; }

        public override string ToString()
        {
            // Same summary form as the position encoder, e.g. 2048 and 1 give "2048 inc / 1 rev".
            return string.Format("{0} inc / {1} rev", Increments, MotorRevolutions);
        }
    }

    // Gear Ratio
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GearRatioWrapper
    {
        /// <summary>
        /// Motor and shaft revolutions are kept as separate integers rather than a reduced ratio,
        /// so 20 and 2 stay as entered.
        /// </summary>
        [CategoryAttribute("Gear Ratio"),
         DisplayName("Sub-index 1: Motor Revolutions")]
        public UInt32 MotorRevs { get; set; }

        [CategoryAttribute("Gear Ratio"),
         DisplayName("Sub-index 2: Shaft Revolutions")]
        public UInt32 ShaftRevs { get; set; }

        public override string ToString()
        {
            // Example: 10 motor revolutions to 1 shaft revolution shows "10:1"; with 20 and 2 it
            // shows "20:2".
            return string.Format("{0}:{1}", MotorRevs, ShaftRevs);
        }
    }

    // Feed Constant
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FeedConstantWrapper
    {
        /// <summary>
        /// Feed and shaft revolutions are stored separately and edited in decimal; no unit is
        /// attached to Feed here.
        /// </summary>
        [CategoryAttribute("Feed Constant"),
         DisplayName("Sub-index 1: Feed")]
        public UInt32 Feed { get; set; }

        [CategoryAttribute("Feed Constant"),
         DisplayName("Sub-index 2: Shaft Revolutions")]
        public UInt32 ShaftRevs { get; set; }

        public override string ToString()
        {
            // Example: feed 5000 over 1 shaft revolution gives "5000 / 1 rev".
            return string.Format("{0} / {1} rev", Feed, ShaftRevs);
        }
    }

    // Object 0x6099 - Homing Speeds
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HomingSpeedsWrapper
    {
        /// <summary>
        /// Both speeds are unsigned and edited in decimal, so a negative speed cannot be entered.
        /// </summary>
        [CategoryAttribute("Homing Speeds"),
         DisplayName("Sub-index 1: Switch Search Speed")]
        public UInt32 SwitchSearch { get; set; }

        [CategoryAttribute("Homing Speeds"),
         DisplayName("Sub-index 2: Zero Search Speed")]
        public UInt32 ZeroSearch { get; set; }

        public override string ToString()
        {
            // Example: 1000 and 100 give "Switch: 1000, Zero: 100".
            return string.Format("Switch: {0}, Zero: {1}", SwitchSearch, ZeroSearch);
        }
    }
}
