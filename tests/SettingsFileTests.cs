using System;
using System.IO;
using Xunit;

namespace LorraVia.Tests
{
    public class SettingsFileTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Values in the gains, a receive PDO and a motor come back from the file as saved, under
        /// the short element names of the file format.
        /// </summary>
        [Fact]
        public void SavedSettingsLoadBackEqual()
        {
            device_settings settings = new device_settings();
            settings.ProportionalGains[1] = 2.5;
            settings.qpps[0] = 44000;
            settings.canopen.guardTime = 100;
            settings.canopen.rpdos[3].cobId = 0x204;
            settings.canopen.rpdos[3].mapping[7] = 0x60400010;
            settings.canopen.motors[1].quickStopOptionCode = 6;
            settings.canopen.motors[1].homingMethod = -3;

            settings.Save(path);
            string xml = File.ReadAllText(path);
            device_settings loaded = device_settings.Load(path);

            Assert.Contains("<p>", xml);
            Assert.Contains("<ds402>", xml);
            Assert.Contains("<rpdo>", xml);
            Assert.Equal(2.5, loaded.ProportionalGains[1]);
            Assert.Equal(44000u, loaded.qpps[0]);
            Assert.Equal((ushort)100, loaded.canopen.guardTime);
            Assert.Equal(16, loaded.canopen.rpdos.Length);
            Assert.Equal(0x204u, loaded.canopen.rpdos[3].cobId);
            Assert.Equal(0x60400010u, loaded.canopen.rpdos[3].mapping[7]);
            Assert.Equal((short)6, loaded.canopen.motors[1].quickStopOptionCode);
            Assert.Equal((sbyte)-3, loaded.canopen.motors[1].homingMethod);
        }

        /// <summary>
        /// A save that fails part way, here on a serial number cut in the middle of a character,
        /// reaches the caller instead of passing for success.
        /// </summary>
        [Fact]
        public void FailedSaveThrows()
        {
            device_settings settings = new device_settings();
            settings.serialnumber = "SN\U0001F600".Substring(0, 3);

            Assert.Throws<InvalidOperationException>(() => settings.Save(path));
        }

        [Fact]
        public void LoadRefusesAFileWithADtd()
        {
            File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<!DOCTYPE device_settings [<!ENTITY nodeid \"7\">]>\n<device_settings><nodeid>&nodeid;</nodeid></device_settings>");

            Exception error = Record.Exception(() => device_settings.Load(path));

            Assert.NotNull(error);
            Assert.Contains("DTD", error.ToString());
        }
    }
}
