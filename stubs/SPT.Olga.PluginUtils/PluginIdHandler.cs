// Stand-in for the host library SPT.Olga.PluginUtils (see README): checks and generates unique plug-in labels.
using System;
using System.Globalization;
using System.Linq;
using OLGACustomProperty;

namespace SPT.Olga.PluginUtils
{
    public class PluginIdHandler
    {
        private readonly IPluginLabelsHandler _owner;
        private readonly OlgaLabelValidator _validator;
        private readonly string _prefix;

        public PluginIdHandler(IPluginLabelsHandler owner, OlgaLabelValidator validator, string prefix)
        {
            _owner = owner;
            _validator = validator;
            _prefix = prefix;
        }

        /// <summary>True when the label is valid and no other plug-in instance uses it (case-insensitive).</summary>
        public bool IsPluginIdValid(string id)
        {
            if (!_validator.IsValid(id))
                return false;
            var others = _owner.OtherExistingPluginLabels;
            return others == null || !others.Any(other => string.Equals(other, id, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The prefix followed by the smallest number from 1 that gives a valid id.</summary>
        public string GeneratePluginId()
        {
            if (!_validator.IsValid(_prefix + "1"))
                throw new InvalidOperationException("The prefix '" + _prefix + "' cannot form a valid label.");
            for (int number = 1; ; number++)
            {
                string id = _prefix + number.ToString(CultureInfo.InvariantCulture);
                if (IsPluginIdValid(id))
                    return id;
            }
        }
    }
}
