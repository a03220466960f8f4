/*
 * Holds a request's outcome: the server's message, a success flag and the payload, hidden from
 * property grids by Browsable(false).
 */
using System.ComponentModel;

namespace LorlaDor {
    public class ApiResponse {
        [Browsable(false)]
        public string message {
            get;
            set;
        }

        [Browsable(false)]
        public bool success {
            get;
            set;
        }

        [Browsable(false)]
        public object data {
            get;
            set;
        }
    }
}
