/*
 * Holds the Color, Label and ValueLabel text, plus an int that the constructor stores in a private
 * field.
 */
using System.Drawing;

namespace Syvidor.Model
{
    public class EntryOne
    {
        private int v;

        public string Color { get; set; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        public EntryOne(int v)
        {
            this.v = v;
        }
    }
}
