/*
 * Shows a time cut to tenths toward zero: 12.37 becomes 12.3, -1.25 becomes -1.2. The setter then
 * re-renders.
 */
using Microsoft.AspNetCore.Components;

namespace zenlanix.composantsrazor
{
    public partial class Videotime
    {
        private double _time;
        [Parameter]
        public double time
        {
            get { return _time; }
            set {
                int tp = (int)(10 * value);
                _time = (double)tp / 10;
                this.StateHasChanged();
            }
        }
    }
}
