namespace LorlaDor.Datasource {
    /// <summary>
    /// One employee record, looked up by id or name and filtered by active.
    /// </summary>
    public class Employee {
        public string employee_id {
            get;
            set;
        }

        public string name {
            get;
            set;
        }

        public bool active {
            get;
            set;
        }
    }
}
