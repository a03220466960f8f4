/*
 * Bundles a message, a success flag and an untyped payload into one response object.
 */
using System;
using System.ComponentModel;

namespace MealApi.Sources
{
    public class ApiResponse
    {
        [Browsable(false)]
        public string message { get; set; }
        [Browsable(false)]
        public bool success { get; set; }
        /// <summary>
        /// Typed as Object, so readers must cast the payload to its actual type.
        /// </summary>
        [Browsable(false)]
        public Object data { get; set; }
    }
}
