/*
 * Describes one factory by numeric id, code and description; FactoryApi fills lists of these.
 */
namespace LorlaDor.Datasource {
    public class Factory {
        public int id {
            get;
            set;
        }

        public string code {
            get;
            set;
        }

        public string description {
            get;
            set;
        }
    }
}
