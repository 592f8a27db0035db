/*
 * Holds user-adjustable options as plain mutable properties, each backed by a private field that
 * DebuggerBrowsable(Never) hides from the debugger's variable view, so the debugger shows only the
 * properties. The constructor fills every field with a default: the three text defaults come from
 * Module1.SERT calls, and the rest are literals. No property validates or transforms its value, so
 * whatever a caller assigns, including null, is returned unchanged.
 */
using System.Diagnostics;
using System.Windows.Forms;
using AngleSharp.Dom;

namespace Obsalin
{
    public class AppSettings
    {
        /// <summary>
        /// Each field below is read and written only through the property of the same name, and
        /// Never keeps this duplicate field out of debugger displays.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string phoneFormat;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string filterPhoneInitial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isSaveOnlyHasPhone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalListMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalListMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalNextPageMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalNextPageMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalDetailMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int intervalDetailMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string filterUrls;

        public string PhoneFormat
        {
            get
            {
                return phoneFormat;
            }

            set
            {
                phoneFormat = value;
            }
        }

        public string FilterPhoneInitial
        {
            get
            {
                return filterPhoneInitial;
            }

            set
            {
                filterPhoneInitial = value;
            }
        }

        public bool IsSaveOnlyHasPhone
        {
            get
            {
                return isSaveOnlyHasPhone;
            }

            set
            {
                isSaveOnlyHasPhone = value;
            }
        }

        /// <summary>
        /// The three Min/Max pairs are independent ints. No setter checks that Min stays at or
        /// below Max or that either value is non-negative, so callers must keep that order
        /// themselves.
        /// </summary>
        public int IntervalListMin
        {
            get
            {
                return intervalListMin;
            }

            set
            {
                intervalListMin = value;
            }
        }

        public int IntervalListMax
        {
            get
            {
                return intervalListMax;
            }

            set
            {
                intervalListMax = value;
            }
        }

        public int IntervalNextPageMin
        {
            get
            {
                return intervalNextPageMin;
            }

            set
            {
                intervalNextPageMin = value;
            }
        }

        public int IntervalNextPageMax
        {
            get
            {
                return intervalNextPageMax;
            }

            set
            {
                intervalNextPageMax = value;
            }
        }

        public int IntervalDetailMin
        {
            get
            {
                return intervalDetailMin;
            }

            set
            {
                intervalDetailMin = value;
            }
        }

        public int IntervalDetailMax
        {
            get
            {
                return intervalDetailMax;
            }

            set
            {
                intervalDetailMax = value;
            }
        }

        public string FilterUrls
        {
            get
            {
                return filterUrls;
            }

            set
            {
                filterUrls = value;
            }
        }

        /// <summary>
        /// Defaults are assigned through the property setters rather than the fields, and since
        /// each setter only stores its value, the effect is the same.
        /// </summary>
        public AppSettings()
        {
            // The text defaults are whatever Module1.SERT returns for each argument pair, and this
            // class does not inspect or check them.
            PhoneFormat = global::Module1.SERT("", 473856098);
            FilterPhoneInitial = global::Module1.SERT("\uECAF", 1433070743);
            IsSaveOnlyHasPhone = false;
            // Each Min/Max pair starts at 1 and 5, so a fresh instance satisfies Min <= Max for
            // all three pairs.
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = global::Module1.SERT("", 848947662);
        }
    }
}
