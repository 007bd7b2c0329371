/*
 * Checks the CANopen grid object end to end. Data set on a fresh device_settings is loaded into a
 * CANOpenPropertyObjects bound to a PropertyGrid. It is then read back through TypeDescriptor as
 * the grid would, edited as text through the properties' converters, and saved into the same data.
 * A second test checks that both load and save refuse null data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace LorraVia.Tests
{
    public class CANopenGridTests
    {
        /// <summary>
        /// The settings' CANopen data goes into the grid object, shows through the properties'
        /// converters, takes values typed as text, and is saved back into the data.
        /// </summary>
        [Fact]
        public void GridLoadsShowsEditsAndSavesBack()
        {
            device_settings settings = new device_settings();
            settings.canopen.rpdos[0].cobId = 0x201;
            settings.canopen.rpdos[0].transmissionType = 255;
            settings.canopen.rpdos[0].mapping[0] = 0x60400010;
            settings.canopen.rpdos[0].mapping[2] = 0x607A0020;
            settings.canopen.consumerHeartbeatTime[1] = 0x000503E8;
            settings.canopen.tpdos[2].cobId = 0x381;
            settings.canopen.motors[1].haltOptionCode = 2;

            CANOpenPropertyObjects objects = new CANOpenPropertyObjects();
            // The grid is disposed before any reads, so the assertions below rely only on what the
            // load left in the objects.
            using (PropertyGrid grid = new PropertyGrid())
            {
                grid.SelectedObject = objects;
                // Here the grid is passed along, while the null test calls the load with the data
                // alone.
                objects.LoadFromCANopenData(settings.canopen, grid);
            }

            object rpdo1 = TypeDescriptor.GetProperties(objects)["RPDO1Comm"].GetValue(objects);
            PropertyDescriptor cobId = TypeDescriptor.GetProperties(rpdo1)["SubIndex1"];
            object cobIdObject = cobId.GetValue(rpdo1);
            Assert.Equal("0x00000201", cobId.Converter.ConvertToString(cobIdObject));
            // The communication object prints its entries joined by commas: the COB-ID in hex,
            // then 255, then the remaining zero entries.
            Assert.Equal("0x00000201, 255, 0, 0, 0", rpdo1.ToString());
            // Mapping entries 0 and 2 are set, and the count is still 3 with entry 1 left at zero.
            Assert.Equal(3u, objects.RPDO1Mapping.NumberOfMappedObjects);
            Assert.Equal(2u, objects.ConsumerHeartbeatTime.NumberOfEntries);
            // TPDO3Comm reads the third array entry, tpdos[2].
            Assert.Equal(0x381u, objects.TPDO3Comm.SubIndex1);
            PropertyDescriptor halt = TypeDescriptor.GetProperties(objects.Motor1)["HaltOptionCode"];
            Assert.Equal("2: Slow down on quick stop ramp", halt.Converter.ConvertToString(halt.GetValue(objects.Motor1)));

            PropertyDescriptor value = TypeDescriptor.GetProperties(cobIdObject)["Value"];
            // Setting Value on the object behind SubIndex1 must reach the saved cobId below.
            value.SetValue(cobIdObject, value.Converter.ConvertFromString("0x80000181"));
            halt.SetValue(objects.Motor1, halt.Converter.ConvertFromString("3: Slow down on current limit"));
            PropertyDescriptor emergency = TypeDescriptor.GetProperties(objects)["EmergencyCOBID"];
            // Text without a 0x prefix is still read as hex, so 8a becomes 0x8A.
            emergency.SetValue(objects, emergency.Converter.ConvertFromString("8a"));
            objects.SaveToCANopenData(settings.canopen);

            Assert.Equal(0x80000181u, settings.canopen.rpdos[0].cobId);
            // Values that were not edited must come through the save unchanged.
            Assert.Equal((byte)255, settings.canopen.rpdos[0].transmissionType);
            Assert.Equal(0x607A0020u, settings.canopen.rpdos[0].mapping[2]);
            Assert.Equal(0x000503E8u, settings.canopen.consumerHeartbeatTime[1]);
            Assert.Equal(0x381u, settings.canopen.tpdos[2].cobId);
            Assert.Equal((short)3, settings.canopen.motors[1].haltOptionCode);
            Assert.Equal(0x8Au, settings.canopen.cobIdEmcy);
        }

        [Fact]
        public void NullCANopenDataThrows()
        {
            CANOpenPropertyObjects objects = new CANOpenPropertyObjects();

            Assert.Throws<ArgumentNullException>(() => objects.LoadFromCANopenData(null));
            Assert.Throws<ArgumentNullException>(() => objects.SaveToCANopenData(null));
        }
    }
}
