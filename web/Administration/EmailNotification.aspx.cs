/*
 * Backs the page where notification states and notification modes are picked for saving. Page_Load
 * builds an EmailNotificationController around this page and calls InitView, and the controller
 * fills and reads the page through the interface properties. EftNotificationStateModeSetList holds
 * the saved state–mode pairs, and both list setters read it to decide what starts checked, so it
 * must be assigned before either list is set. On save, the getters turn the checked tree nodes and
 * checkbox items back into info objects for the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using com.syvoto.controllers.Administration;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Administration;
using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.items.navigationstrip;

public partial class Administration_EmailNotification : BaseView, IEmailNotification
{
    protected TreeView treeViewNotificationStateList;
    protected CheckBoxList chkBoxListNotificationMode;
    protected Controls_Common_ErrorNotification pnlError;

    #region Private Members

    EmailNotificationController _controller;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        _controller = new EmailNotificationController(this);

        // The postback flag is passed through so the controller can tell a first visit from a
        // postback.
        _controller.InitView(Page.IsPostBack);
        if (!IsPostBack)
        {
            // The breadcrumb is set only on the first load.
            UrlTreeNodeItems.SetSiteNavigation(this.PageSiteMap, UrlTreeNodeItems.EmailNotification);
        }
    }

    #endregion

    #region Control Events

    protected void btnSave_Click(object sender, EventArgs e)
    {
        //Handle save state changes request
        _controller.HandleSaveNotificationModeStates();
    }

    /// <summary>
    /// Passing false makes InitView act as on a first visit, so the lists are rebuilt from stored
    /// data and unsaved selections are dropped.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        //Initialize view with the notification item state list
        _controller.InitView(false);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        //Handle cancel request
        _controller.HandleCancel();
    }

    #endregion

    #region IEmailNotification Members

    public List<NotificationModeInfo> EftNotificationModeList
    {
        get
        {
            // Only selected items are returned, with each item's Value parsed back to the mode id.
            // For example, a checked item with Value "3" becomes NotificationModeId 3, with its
            // Text as the interval.
            return chkBoxListNotificationMode.Items.Cast<ListItem>().Where(item => item.Selected).Select(item => new NotificationModeInfo()
            {
                NotificationModeId = Convert.ToInt64(item.Value),
                NotificationInterval = item.Text
            }).ToList();
        }
        set
        {
            chkBoxListNotificationMode.DataSource = value;
            chkBoxListNotificationMode.DataTextField = "NotificationInterval";
            chkBoxListNotificationMode.DataValueField = "NotificationModeId";
            chkBoxListNotificationMode.DataBind();

            // When no pairs are saved, the first bound mode is checked as a default. Otherwise,
            // every mode that appears in at least one saved pair is checked.
            if (EftNotificationStateModeSetList.Count == 0)
            {
                chkBoxListNotificationMode.Items[0].Selected = true;
            }
            else
            {
                foreach (ListItem listItem in chkBoxListNotificationMode.Items)
                {
                    if (EftNotificationStateModeSetList.Where(md => md.NotificationModeId == Convert.ToInt64(listItem.Value)).Count() >= 1)
                    {
                        listItem.Selected = true;
                    }
                }
            }
        }
    }

    public List<NotificationStateInfo> EftNotificationStateList
    {
        get
        {
            // Only checked nodes are returned, and each node's Value is parsed as the state id.
            return treeViewNotificationStateList.CheckedNodes.Cast<TreeNode>().Select(treeNode => new NotificationStateInfo()
            {
                NotificationStateId = Convert.ToInt64(treeNode.Value),
                StateName = treeNode.Text
            }).ToList();
        }
        set
        {
            // Clearing first stops a second assignment, such as a reset, from adding duplicate
            // nodes.
            treeViewNotificationStateList.Nodes.Clear();

            // Each distinct workflow name becomes a top-level node, in order of first appearance.
            // For example, states A(w1), B(w2), C(w1) give w1 with children A and C, and w2 with
            // child B.
            List<string> workflowNameList = value.Select(w => w.WorkflowName).Distinct().ToList();

            foreach (string workflowName in workflowNameList)
            {
                TreeNode workflowTreeNode = new TreeNode(workflowName);
                List<NotificationStateInfo> eftnotificationStateList = value.Where(w => w.WorkflowName.Equals(workflowName)).ToList();

                foreach (NotificationStateInfo state in eftnotificationStateList)
                {
                    TreeNode notificationStateTreeNode = new TreeNode(state.StateName, state.NotificationStateId.ToString());

                    // A state node starts checked when any saved pair carries its state id.
                    if (EftNotificationStateModeSetList.Where(st => st.NotificationStateId == state.NotificationStateId).Count() >= 1)
                    {
                        notificationStateTreeNode.Checked = true;
                    }

                    workflowTreeNode.ChildNodes.Add(notificationStateTreeNode);
                }
                treeViewNotificationStateList.Nodes.Add(workflowTreeNode);
            }

            treeViewNotificationStateList.ExpandAll();
        }
    }

    /// <summary>
    /// Saved state–mode pairs, read by both list setters to preselect items.
    /// </summary>
    public List<NotificationStateModesInfo> EftNotificationStateModeSetList
    {
        get;
        set;
    }

    public ErrorInformation ErrorDetails
    {
        get
        {
            return this.pnlError.ErrorInformation;
        }
        set
        {
            this.pnlError.ErrorInformation = value;
        }
    }

    #endregion
}
