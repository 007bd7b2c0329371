/*
 * Holds one pin record of index, pin number, name and type, which only the class itself can set,
 * here in its constructor.
 */
namespace LorraVia
{
    class PinObj
    {
        public uint index { get; private set; }
        public uint pin { get; private set; }
        public uint type { get; private set; }
        public string name { get; private set; }

        public PinObj(uint index, uint pin, string name, uint type)
        {
            this.index = index;
            this.pin = pin;
            this.name = name;
            this.type = type;
        }
    }
}
