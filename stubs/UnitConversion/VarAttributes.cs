// Stand-in for the unit library UnitConversion (see README): a token and a unit kept together.
namespace UnitConversion
{
    public class VarAttributes
    {
        public VarAttributes(string name, string unit)
        {
            Name = name;
            Unit = unit;
        }

        public string Name { get; }

        public string Unit { get; }
    }
}
