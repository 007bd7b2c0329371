/*
 * Holds the unit's status as public fields of text and numbers. Most per-motor values sit in
 * two-element arrays, plus a 32-element autotune_data buffer, and no method here reads or changes
 * them.
 */
namespace LorraVia
{
    class unit_state
    {
        public uint status = 0;
        public string comport;
        public string deviceid;
        public int channels = 0;
        public ushort mclactive = 0;
        /// <summary>
        /// volatile keeps reads and writes of mode from being cached or reordered, so each read
        /// sees the latest stored value and another thread can see a change without a lock. The
        /// other fields have no such guarantee.
        /// </summary>
        public volatile byte mode = 0;
        public uint ismcp = 0;
        public uint iofuncs = 0;
        public string model;
        public string version;
        public bool valid = false;
        public double kbps = 0;
        public uint tick = 0;
        public double mbat = 0.0;
        public double lbat = 0.0;
        public string download;

        public double[] vel_autotuneratio = new double[2];
        public double[] pos_autotuneratio = new double[2];

        public double[] temp = new double[2];
        public short[] PWM = new short[2];
        public short[] current = new short[2];
        public int[] enc = new int[2];
        public int[] speed = new int[2];
        public int[] ispeed = new int[2];
        public int[] position = new int[2];

        public short[] duty = new short[2];
        public uint[] pwmaccel = new uint[2];

        public int[] velspeed = new int[2];
        public uint[] velaccel = new uint[2];

        public uint[] posspeed = new uint[2];
        public uint[] posaccel = new uint[2];
        public uint[] posdeccel = new uint[2];
        public short[] piderror = new short[2];
        public short[] pospiderror = new short[2];
        public int[] autotune_data = new int[32];
    }
}
