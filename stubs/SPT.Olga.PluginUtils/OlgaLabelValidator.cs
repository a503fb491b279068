// Stand-in for the host library SPT.Olga.PluginUtils (see README): the host's rule for object labels.
namespace SPT.Olga.PluginUtils
{
    /// <summary>
    /// A label is valid when it is non-empty, at most 60 characters, starts with a letter and holds
    /// only letters, digits, '_' and '-'.
    /// </summary>
    public class OlgaLabelValidator
    {
        public const int MaxLength = 60;

        private OlgaLabelValidator()
        {
        }

        public static OlgaLabelValidator Instance { get; } = new OlgaLabelValidator();

        public bool IsValid(string label)
        {
            if (string.IsNullOrEmpty(label) || label.Length > MaxLength || !char.IsLetter(label[0]))
                return false;
            foreach (char c in label)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '-')
                    return false;
            }
            return true;
        }
    }
}
