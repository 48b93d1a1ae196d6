/*
 * Declares how traffic view builder filter editors and their tracker work together, plus a struct
 * that bundles a view type, a view ID and filters for loading. An editor reports its filter type,
 * title and current key/value, and lists text boxes for Enter-key handling. The tracker receives
 * the editor once the editor is initialized, and loads from or saves to an IFilterCollection.
 */
using System;
using System.Collections.Generic;
using ValteMex.Netflow.Reporting.Common.Filters;
using System.Web.UI.WebControls;

namespace ValteMex.Netflow.Web.UI.TrafficViewBuilder
{
    public interface ITvbFilterEditorWithTracker
    {
        Type GetFilterType();
        string GetValueForKey(string key);
        void ChangeSubTitle(string subTitle);
        void ShowAsyncErrorMessage(string message);

        string Title { get; }

        KeyValuePair<string, string> GetCurrentKeyAndValue();
        void SetCurrentKeyAndValue(KeyValuePair<string, string> keyVal);

        /// <summary>
        /// Adds the text boxes to the list the caller passes in instead of returning a new list.
        /// </summary>
        void GetTextBoxesToRegisterEnterKey(List<WebControl> textBoxes);
    }

    public interface ITvbFilterTracker
    {

        void FilterEditorInitialized(ITvbFilterEditorWithTracker filterEditor);

        ITvbFilterEditorWithTracker FilterEditor { get; }

        void LoadUiContent();
        void LoadFromFilters(IFilterCollection filters);
        void SaveToFilters(IFilterCollection filters);
        void SetLoadingVisible(bool isLoadingImageVisible);

        INetflowFilter GetCurrentFilter();

        bool EnableExcludeOption { get; set; }
        int MaxFiltersCount { get; set; }
    }

    public struct ViewTypeLoadInfo
    {
        public string ViewType;
        public string ViewId;
        public IFilterCollection Filters;
    }


}
