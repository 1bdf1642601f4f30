// The start: does the phone's part and no more. It sets up the stand-in Forms platform, points the
// app at the back end whose address it is given, creates and runs App, and prints each page, popup
// and alert shown, then what the settled screen shows.
using drarolix;
using drarolix.Helpers;
using FormsPlatform;
using Xamarin.Forms;

if (args.Length == 0)
{
    Console.WriteLine("usage: example <back end address, e.g. http://127.0.0.1:5080/>");
    return 2;
}
PhonePlatform.Log = Console.WriteLine;
PhonePlatform.Init();
Settings.ApiUrl = args[0];
var app = new App();
PhonePlatform.LoadApplication(app);

// The first screen has settled once the loading page is gone and nothing new shows for 2 s.
var seen = -1;
for (var quiet = 0; quiet < 20; quiet++)
{
    await Task.Delay(100);
    var now = PhonePlatform.Shown.Count + PhonePlatform.Alerts.Count;
    if (now != seen || app.MainPage is drarolix.Views.LoadingParametersPage)
    {
        seen = now;
        quiet = 0;
    }
}
await Device.InvokeOnMainThreadAsync(() =>
{
    Console.WriteLine($"Screen: {PhonePlatform.CurrentPage?.GetType().Name} \"{PhonePlatform.CurrentPage?.Title}\"");
    Print(PhonePlatform.CurrentPage, "  ");
});
return 0;

// Prints what the user reads: the visible texts, and each item of a list as its template shows it.
static void Print(Element element, string indent)
{
    if (element is VisualElement { IsVisible: false })
    {
        return;
    }
    var text = element switch
    {
        Label label => label.Text ?? label.FormattedText?.ToString(),
        Button button => $"[{button.Text}]",
        Entry entry => $"{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}",
        _ => null,
    };
    if (!string.IsNullOrWhiteSpace(text))
    {
        Console.WriteLine(indent + (text.Length > 100 ? text.Substring(0, 100) + "…" : text));
    }
    var (items, template) = element switch
    {
        ItemsView view => (view.ItemsSource, view.ItemTemplate),
        ListView list => (list.ItemsSource, list.ItemTemplate),
        _ => (null, null),
    };
    if (items != null)
    {
        foreach (var item in items)
        {
            var content = (template is DataTemplateSelector selector ? selector.SelectTemplate(item, element) : template)?.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
            {
                view.BindingContext = item;
                Print(view, indent + "- ");
            }
        }
    }
    foreach (var child in ((IElementController)element).LogicalChildren)
    {
        Print(child, indent);
    }
}
