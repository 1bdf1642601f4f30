using drarolix.Models.Base;
using Xamarin.Forms;

namespace drarolix.Controls
{
    /// <summary>
    /// Picks the row for a survey item: a survey shows its name, an answer value its name, any
    /// other item its text.
    /// </summary>
    public class SurveyTemplateSelector : DataTemplateSelector
    {
        private static DataTemplate CreateTemplate(string path)
        {
            return new DataTemplate(() =>
            {
                var cell = new TextCell();
                cell.SetBinding(TextCell.TextProperty, path);
                return cell;
            });
        }

        private readonly DataTemplate _SurveyTemplate = CreateTemplate(nameof(SurveyDefinition.SurveyDefinition_Name));
        private readonly DataTemplate _ListValueTemplate = CreateTemplate(nameof(SurveyListValues.ListValues_Name));
        private readonly DataTemplate _TextTemplate = CreateTemplate(".");

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is SurveyDefinition ? _SurveyTemplate : item is SurveyListValues ? _ListValueTemplate : _TextTemplate;
        }
    }
}
