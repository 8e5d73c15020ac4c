/*
 * Deserialization shape for a list of categories, each paired with its keywords kept as one
 * string.
 */
using System.Collections.Generic;

namespace InfosRadarsAndroid.Models
{
    public class CategoryKeywords
    {
        public List<CategoryClass> data { get; set; }
    }

    public class CategoryClass
    {
        public string Category { get; set; }
        public string Keywords { get; set; }
    }
}
