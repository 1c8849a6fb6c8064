namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Digit conversion as CM applies it to a dialed string: first the Delete digits are removed
    /// from its start, then the Insert digits are put in front.
    /// </summary>
    public static class RuleExecuteHelper
    {
        /// <summary>
        /// "91234" with delete "1" gives "1234"; an empty or non-numeric delete removes nothing.
        /// </summary>
        public static string DeleteString(string value, string delete)
        {
            int count;
            if (!int.TryParse(delete, out count) || count <= 0)
            {
                return value;
            }
            return (count >= value.Length) ? string.Empty : value.Substring(count);
        }

        /// <summary>
        /// "1234" with insert "0" gives "01234".
        /// </summary>
        public static string InsertString(string value, string insert)
        {
            return insert + value;
        }
    }

    /// <summary>
    /// Names of the CART.xml steps that the topic executors dispatch on by constant.
    /// </summary>
    public static class RuleSteps
    {
        public const string AarRefAdminLocations = "Locations referenced in aar analysis should be administered";
        public const string ArsRefAdminLocations = "Locations referenced in ars analysis should be administered";
        public const string DialplanRefAdminLocations = "Locations referenced in dialplan analysis should be administered";
        public const string NoProxySelRouteSipTrunk = "Locations should have a proxy selection route pattern routing to a trunk group";
        public const string NodeNamesIPHostnameCheck = "Node names should not contain an underscore";
        public const string NodeNamesIPProcrSOHCheck = "PROCR state of health check";
    }
}
