using System.Reflection;
using O4W;
using UnitConversion;

namespace O4W.Tests
{
    /// <summary>
    /// A unit handler built from the plug-in's own unit resources, as Manager.Initialize builds it.
    /// </summary>
    internal static class TestUnits
    {
        public static IUnitHandler Create(string unitSet)
        {
            var assembly = typeof(Manager).Assembly;
            var native = new VarUnitManager(null, assembly.GetManifestResourceStream("O4W.O4WVarUnits.xml"));
            var client = new VarUnitManager(null, assembly.GetManifestResourceStream("O4W.O4WVarUnitsClientDefault.xml"))
            {
                Converter = Manager.UnitConverter
            };
            client.DefaultUnitSet = unitSet;
            client.Load(assembly.GetManifestResourceStream("O4W.O4WVarUnitsClientDefault.xml"), null);
            client.Converter = Manager.UnitConverter;
            var handler = new UnitHandlerFactory(Manager.UnitConverter, native, client).CreateUnitHandler();
            foreach (var token in O4WConversionToken.GetNames())
                handler.RegisterConversionToken(token);
            return handler;
        }
    }
}
