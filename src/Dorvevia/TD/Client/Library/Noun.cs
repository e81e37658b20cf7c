namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// A user friendly name, in the singular and the plural.
    /// </summary>
    public class Noun {
        public Noun(string singular, string plural) {
            Singular = singular;
            Plural = plural;
        }

        public string Singular { get; private set; }
        public string Plural { get; private set; }
    }
}
