/*
 * Holds a single ac_number string that can be set and read.
 */
namespace LorlaDor.Datasource {
    public class BiometricNumbers {
        public string ac_number {
            get;
            set;
        }
    }
}
