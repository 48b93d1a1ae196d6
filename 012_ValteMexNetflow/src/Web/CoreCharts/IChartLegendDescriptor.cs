/*
 * Describes how a chart legend shows its items. It supplies names, captions and messages, flags
 * that hide links or percentage options, and a resource type and parameters. It also supplies
 * delegates that turn row objects into links, captions and icon paths.
 */
using System;
using ValteMex.Netflow.Web.UI;

namespace ValteMex.Netflow.Web.CoreCharts
{
    public interface IChartLegendDescriptor
    {
        string ItemDisplayName { get; }
        string KeyName { get; }

        string Prefix { get; }

        bool DisplayTotalTraffic { get; }

        string SummaryViewKey { get; }
        
        string CustomColumnCaption { get; }

        string CustomColumnDataName { get;  }
        string CustomMessage { get; }
        
        bool HideLinks { get; }
        bool HidePercentOfInterfaceSpeedOption { get; }
        bool HidePercentOfTotalTrafficOption { get; }
        
        /// <summary>
        /// Takes two objects and returns the root link string. The delegates below each take one
        /// object and return a link key, a caption or an icon path.
        /// </summary>
        Func<Object, Object, string> GetRootLink { get; }

        Func<Object, Object> ModifyKeyForItemLink { get; }

        Func<Object, string> GetItemCaption { get; }

        Func<Object, string> GetItemIconPath { get; }

        TopResourceBase.ResourceType ResourceType { get; }

        string DALTypeName { get; }

        string ChartLegendFilePath { get; }

        bool Tx { get; }
        bool Rx { get; }
        TopResourceParameters Parameters { get; }

    }
}
