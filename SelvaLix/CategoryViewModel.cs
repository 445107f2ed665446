/*
 * Holds three settable string properties with no logic, validation or change notification.
 */
using System;
using Xamarin.Forms;

namespace SelvaLix
{
    public class CategoryViewModel
    {
        public string ColorState { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// All three properties stay null until a caller assigns them.
        /// </summary>
        public CategoryViewModel()
        {
            
        }
    }
}
