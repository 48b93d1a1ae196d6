// Stand-in for the chart vendor's series and layer types (a renderer, not available): they keep what they are given.
using System.Collections.Generic;

namespace Infragistics.UltraChart.Data.Series
{
    public interface ISeries
    {
    }

    public class NumericSeries : ISeries
    {
        public NumericSeriesData Data { get; } = new NumericSeriesData();
    }

    public class NumericSeriesData
    {
        public string ValueColumn { get; set; }
        public string LabelColumn { get; set; }
    }
}

namespace Infragistics.UltraChart.Core.Layers
{
    public class GradientEffect
    {
    }

    public class EffectsAppearance
    {
        public List<GradientEffect> Effects { get; } = new List<GradientEffect>();
    }
}
