/*
 * Holds the search keyword and the matching menu entries, each a label with an
 * application-relative URL.
 */
namespace ClassLibrary.Service.MenuModule.Models;

public class MenuSearchFormVM
{
    public string Keyword { get; set; }

    public List<MenuVM> Menus { get; set; } = new List<MenuVM>();
}

public class MenuVM
{
    public string Label { get; set; }
    public string Url { get; set; }
}
