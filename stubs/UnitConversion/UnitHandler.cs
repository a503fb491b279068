// Stand-in for the unit library UnitConversion (see README): converts values between native and client units of a token.
using System.Collections.Generic;
using System.Linq;

namespace UnitConversion
{
    public interface IUnitHandler
    {
        UnitConverter Converter { get; }

        event VarUnitChangedEventHandler ClientUnitChanged;

        double ConvertToClient(string token, double nativeValue);

        List<double> ConvertToClient(string token, IEnumerable<double> nativeValues);

        double ConvertToNative(string token, double clientValue);

        string GetSelectedUnit(string token);

        void SetSelectedUnit(string token, string unit);

        UnitRow GetUnitRow(string token);

        bool RegisterConversionToken(string token);
    }

    /// <summary>
    /// A unit by name (the client unit of a token in GetUnitRow). Rows of the same unit are equal, so a
    /// combo box still listing a reloaded view's rows finds the unit it is given (Mono's combo box picks its
    /// first row for an item it does not hold).
    /// </summary>
    public class UnitRow
    {
        public UnitRow(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override bool Equals(object obj)
        {
            return obj is UnitRow row && row.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }
    }

    public class UnitHandlerFactory
    {
        private readonly UnitConverter _converter;
        private readonly VarUnitManager _nativeUnits;
        private readonly VarUnitManager _clientUnits;

        public UnitHandlerFactory(UnitConverter converter, VarUnitManager nativeUnits, VarUnitManager clientUnits)
        {
            _converter = converter;
            _nativeUnits = nativeUnits;
            _clientUnits = clientUnits;
        }

        public IUnitHandler CreateUnitHandler()
        {
            return new VarUnitHandler(_converter, _nativeUnits, _clientUnits);
        }
    }

    /// <summary>
    /// Keeps references to both managers, so a client manager reloaded in place is seen at once.
    /// </summary>
    internal sealed class VarUnitHandler : IUnitHandler
    {
        private readonly VarUnitManager _nativeUnits;
        private readonly VarUnitManager _clientUnits;

        public VarUnitHandler(UnitConverter converter, VarUnitManager nativeUnits, VarUnitManager clientUnits)
        {
            Converter = converter;
            _nativeUnits = nativeUnits;
            _clientUnits = clientUnits;
            _clientUnits.VarUnitChanged += (sender, e) => ClientUnitChanged?.Invoke(sender, e);
        }

        public UnitConverter Converter { get; }

        public event VarUnitChangedEventHandler ClientUnitChanged;

        public double ConvertToClient(string token, double nativeValue)
        {
            return Converter.Convert(token, _nativeUnits[token], _clientUnits[token], nativeValue);
        }

        public List<double> ConvertToClient(string token, IEnumerable<double> nativeValues)
        {
            return nativeValues.Select(v => ConvertToClient(token, v)).ToList();
        }

        public double ConvertToNative(string token, double clientValue)
        {
            return Converter.Convert(token, _clientUnits[token], _nativeUnits[token], clientValue);
        }

        public string GetSelectedUnit(string token)
        {
            return _clientUnits[token];
        }

        /// <summary>
        /// Ignores a unit that does not belong to the token's quantity; a change raises VarUnitChanged
        /// on the client manager and so ClientUnitChanged.
        /// </summary>
        public void SetSelectedUnit(string token, string unit)
        {
            if (Converter.IsUnitOf(token, unit))
            {
                _clientUnits[token] = unit;
            }
        }

        public UnitRow GetUnitRow(string token)
        {
            return new UnitRow(GetSelectedUnit(token));
        }

        /// <summary>
        /// True when the converter knows the token and both managers give it a unit; a token without a
        /// client unit gets the native one. Safe to call again.
        /// </summary>
        public bool RegisterConversionToken(string token)
        {
            if (Converter.VariableInfo(token) == null || _nativeUnits[token] == "")
            {
                return false;
            }
            if (_clientUnits[token] == "")
            {
                _clientUnits[token] = _nativeUnits[token];
            }
            return true;
        }
    }
}
