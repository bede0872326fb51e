/*
 * Wraps a single DateTime, which defaults to DateTime.MinValue when unset.
 */
using System;

namespace Gallery1.Models
{
    public class dateModel
    {
        public DateTime date { get; set; }
    }
}
