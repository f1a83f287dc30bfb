/*
 * Holds a System.Drawing Bitmap that only this assembly can set or read; the public parameterless
 * constructor leaves it null.
 */
using System.Drawing;

namespace BrasaTec.CommonUI.Controls
{
    public class DNBitmap
    {
        private Bitmap _value;

        public DNBitmap()
        {
        }

        internal DNBitmap(Bitmap obj)
        {
            this._value = obj;
        }

        internal Bitmap Bitmap
        {
            get
            {
                return this._value;
            }
        }
    } // end-class
} // end-namespace
