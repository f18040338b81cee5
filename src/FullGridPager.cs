using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// A GridView's pager row as "Page n of m" followed by links to the pages, MaxVisible at a time:
/// the group of pages that holds the current one, with "..." links to the groups before and
/// after it. The links send the grid's own "Page" command.
/// </summary>
public class FullGridPager
{
    private readonly GridView _grid;
    private readonly int _maxVisible;
    private readonly string _pageText;
    private readonly string _ofText;

    public FullGridPager(GridView grid, int maxVisible, string pageText, string ofText)
    {
        _grid = grid;
        _maxVisible = Math.Max(1, maxVisible);
        _pageText = pageText;
        _ofText = ofText;
    }

    /// <summary>
    /// Puts the pager's controls into the row; on a postback this must run before the row's
    /// events do, so that the link clicked exists.
    /// </summary>
    public void CreateCustomPager(GridViewRow pagerRow)
    {
        if (pagerRow == null || pagerRow.Cells.Count == 0)
            return;
        TableCell cell = pagerRow.Cells[0];
        cell.Controls.Clear();
        Add(cell, new Label { ID = "lblPageOf", Text = string.Format("{0} {1} {2} {3}", _pageText, _grid.PageIndex + 1, _ofText, _grid.PageCount) });
        Add(cell, CreateLink("lnkPreviousGroup", "..."));
        for (int page = 1; page <= _grid.PageCount; page++)
            Add(cell, CreateLink("lnkPage" + page, page.ToString()));
        Add(cell, CreateLink("lnkNextGroup", "..."));
        PageGroups(pagerRow);
    }

    /// <summary>
    /// Shows the links of the current page's group (the current page not as a link) and the
    /// "..." links that lead to the last page of the group before and the first of the group after.
    /// </summary>
    public void PageGroups(GridViewRow pagerRow)
    {
        if (pagerRow == null || pagerRow.FindControl("lnkPreviousGroup") == null)
            return;
        int current = _grid.PageIndex + 1;
        int first = (current - 1) / _maxVisible * _maxVisible + 1;
        int last = Math.Min(first + _maxVisible - 1, _grid.PageCount);
        for (int page = 1; page <= _grid.PageCount; page++)
        {
            LinkButton link = (LinkButton)pagerRow.FindControl("lnkPage" + page);
            link.Visible = page >= first && page <= last;
            link.Enabled = page != current;
        }
        LinkButton previous = (LinkButton)pagerRow.FindControl("lnkPreviousGroup");
        previous.Visible = first > 1;
        previous.CommandArgument = (first - 1).ToString();
        LinkButton next = (LinkButton)pagerRow.FindControl("lnkNextGroup");
        next.Visible = last < _grid.PageCount;
        next.CommandArgument = (last + 1).ToString();
    }

    private static void Add(TableCell cell, Control control)
    {
        cell.Controls.Add(control);
        cell.Controls.Add(new LiteralControl(" "));
    }

    private static LinkButton CreateLink(string id, string text)
    {
        return new LinkButton { ID = id, Text = text, CommandName = "Page", CommandArgument = text };
    }
}
