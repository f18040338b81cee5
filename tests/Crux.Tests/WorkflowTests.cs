/*
 * xUnit tests that drive the LotManagement workflow engine against its database: creating, firing,
 * reverting and deleting instances, choosing a target by condition, answering routing rules by
 * role, state and audit trail, appending notification rows and invoking plug-in action classes.
 * Two tests work through the web pages with a signed-in Browser: the test harness pages and the
 * e-mail notification settings page. Each test calls WebHost.Begin before touching the engine.
 * Users get unique e-mail addresses so rows from different tests do not mix. After a change,
 * checks usually read through a new WorkflowManager, so they do not depend on the manager that
 * made the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.DTOs;
using com.syvoto.security;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.web.wrokflows;
using com.syvoto.web.wrokflows.DTOs;
using com.velberel.crux.web.wrokflows;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>A plug-in the test workflow names: records each call.</summary>
    public class RecordingActivity : ICruxActivity
    {
        /// <summary>
        /// Shared by every instance of this class and its subclass, and kept from one test to the
        /// next, so a test clears it before the calls it wants to compare.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public void Action(object BusinessObjectData, string ActionName, int WorkflowInstanceId)
        {
            // GetType() gives the runtime type, so a ConditionActivity records its own name. A
            // null data object adds nothing to the string, e.g. "RecordingActivity:Start:7:".
            Calls.Add(GetType().Name + ":" + ActionName + ":" + WorkflowInstanceId + ":" + BusinessObjectData);
        }
    }

    /// <summary>
    /// Adds nothing of its own; only its type name in the recorded calls tells it apart from the
    /// action's plug-in.
    /// </summary>
    public class ConditionActivity : RecordingActivity
    {
    }

    /// <summary>The workflow engine (WorkflowManager, RoutingRuleManager, WorkflowEmailNotifications) on
    /// PostgreSQL, the test harness pages and the e-mail notification settings page.</summary>
    public class WorkflowTests
    {
        /// <summary>
        /// Both the workflow name passed to CreateWorkflowInstance and the key used to pick this
        /// workflow's notification states.
        /// </summary>
        private const string Lot = "LotManagement";

        /// <summary>A LotManagement instance in LotManagement/InManagement holding the quantity, last changed by the user.</summary>
        private static int NewLot(WorkflowManager manager, int quantity, string user)
        {
            // The seven-argument overload names the activity, action and state directly, so the
            // instance starts in InManagement without firing Submit and without an audit trail
            // entry.
            int id = manager.CreateWorkflowInstance(Lot, "LotManagement", "Submit", "InManagement", "Test lot", user, null);
            // Attribute values are strings; the conditions compare them by data type.
            manager.SetAttribute(id, new List<DbAttribute> { new DbAttribute { Name = "Quantity", Value = quantity.ToString() } });
            return id;
        }

        [Fact]
        public void CreateFireAndRevertAnInstance()
        {
            WebHost.Begin();
            string user = TestData.UniqueEmailAddress("lot");
            var manager = new WorkflowManager();
            // The five-argument overload starts the instance in state New.
            int id = manager.CreateWorkflowInstance(Lot, "Lot " + user, "Submit", user, null);
            Assert.True(id > 0);
            Assert.Equal("New", manager.GetWorkflowInstance(id).StateName);
            manager.SetAttribute(id, new List<DbAttribute> { new DbAttribute { Name = "Quantity", Value = "5" } });

            manager.FireActionOnWorkflowInstance(id, "Submit", user, null, true);

            var fired = new WorkflowManager();
            WorkflowInstanceInformation instance = fired.GetWorkflowInstance(id);
            Assert.Equal(new[] { "LotManagement", "Submit", "InManagement" }, new[] { instance.ActivityName, instance.ActionName, instance.StateName });
            // The audit trail holds one row per fired step, naming the state that was left.
            Assert.Equal("New", fired.GetWorkflowInstanceAuditTrails(id).Single().StateName);
            Assert.Equal(new[] { "IndividualLotManagement", "Close" }, fired.GetActionNamesForTheWorkflowInstance(id));
            Assert.Contains(id, fired.GetWorkflowInstancesByUserName(user).Select(i => i.WorkflowInstanceId));
            Assert.Contains(id, fired.GetWorkflowInstancesByState("InManagement").Select(i => i.WorkflowInstanceId));

            // Reverting goes back one audit trail step: the activity and state return to
            // NewLot/New, attributes stay and the trail row is removed. With the trail empty, a
            // second revert returns false.
            Assert.True(fired.RevertWorkflow(id));
            var reverted = new WorkflowManager();
            Assert.Equal("NewLot/New", reverted.GetWorkflowInstance(id).ActivityName + "/" + reverted.GetWorkflowInstance(id).StateName);
            Assert.Equal("5", reverted.GetAttributes(id).Single(a => a.Name == "Quantity").Value);
            Assert.Empty(reverted.GetWorkflowInstanceAuditTrails(id));
            Assert.False(reverted.RevertWorkflow(id));

            reverted.DeleteWorkflow(id);
            // Deleting removes the instance, so a lookup by its id finds nothing.
            Assert.Empty(new WorkflowManager().GetWorkflowInstances(new List<int> { id }));
        }

        [Fact]
        public void AHoldingConditionOverridesTheTargetAndAnUnknownActionChangesNothing()
        {
            WebHost.Begin();
            string user = TestData.UniqueEmailAddress("cond");
            var manager = new WorkflowManager();
            // The quantity decides the target: 150 makes the action's condition hold, 100 does
            // not.
            int small = NewLot(manager, 100, user), large = NewLot(manager, 150, user);

            // The small lot stays in InManagement and the large one moves to
            // Approval/AwaitingApproval.
            manager.FireActionOnWorkflowInstance(small, "IndividualLotManagement", user, null, false);
            manager.FireActionOnWorkflowInstance(large, "IndividualLotManagement", user, null, false);
            // Approve belongs to Approval, not to the LotManagement activity the small lot is in.
            Assert.ThrowsAny<Exception>(() => manager.FireActionOnWorkflowInstance(small, "Approve", "someone.else", null, true));

            var check = new WorkflowManager();
            Assert.Equal("InManagement", check.GetWorkflowInstance(small).StateName);
            Assert.Equal("AwaitingApproval", check.GetWorkflowInstance(large).StateName);
            Assert.Equal("Approval", check.GetWorkflowInstance(large).ActivityName);
            // The failed Approve by another user left LastModifiedBy and the audit trail as they
            // were; a step that keeps the state adds no trail row.
            Assert.Equal(user, check.GetWorkflowInstance(small).LastModifiedBy);
            Assert.Empty(check.GetWorkflowInstanceAuditTrails(small));

            // Without the attribute the condition does not hold.
            int none = manager.CreateWorkflowInstance(Lot, "LotManagement", "Submit", "InManagement", "No quantity", user, null);
            // With no Quantity attribute the condition cannot hold, so the instance stays where it
            // is.
            manager.FireActionOnWorkflowInstance(none, "IndividualLotManagement", user, null, false);
            Assert.Equal("InManagement", new WorkflowManager().GetWorkflowInstance(none).StateName);
        }

        [Fact]
        public void RoutingRulesAnswerByRolesStatesAndTheAuditTrail()
        {
            WebHost.Begin();
            string creator = TestData.UniqueEmailAddress("creator"), manager1 = TestData.UniqueEmailAddress("manager"), other = TestData.UniqueEmailAddress("other");
            var manager = new WorkflowManager();
            var routing = new RoutingRuleManager();
            int id = manager.CreateWorkflowInstance(Lot, "Routing", "Submit", creator, null);

            // LotManagers (or): in state New everybody passes.
            var users = new Dictionary<string, string> { { creator, "" }, { manager1, "Other,Administrator" }, { other, "Other" } };
            // Each value is a comma-separated role list. In state New all three users pass,
            // returned in dictionary order.
            Assert.Equal(new[] { creator, manager1, other }, routing.GetUsersInRoutingRuleRoles(id, users));

            // In InManagement: the Administrator role, or whoever left the instance in New.
            manager.FireActionOnWorkflowInstance(id, "Submit", manager1, null, true);
            Assert.Equal(new[] { creator, manager1 }, routing.GetUsersInRoutingRuleRoles(id, users));
            Assert.False(routing.GetRoutingRuleValueForTheActivity(id, other, new List<string> { "Other" }));

            // Approvers (and: Administrator), except the user who brought the instance to InManagement,
            // the last step the audit trail records.
            manager.SetAttribute(id, new List<DbAttribute> { new DbAttribute { Name = "Quantity", Value = "500" } });
            manager.FireActionOnWorkflowInstance(id, "IndividualLotManagement", other, null, true);
            var admins = new Dictionary<string, string> { { creator, "" }, { manager1, "Administrator" }, { other, "Administrator" } };
            // Both manager1 and other hold Administrator, yet only other is returned: manager1
            // fired Submit, the last step the trail records.
            Assert.Equal(new[] { other }, routing.GetUsersInRoutingRuleRoles(id, admins));
            // The answer follows the role list passed in, not the dictionary above: the same user
            // passes with Administrator and fails with only Other.
            Assert.True(routing.GetRoutingRuleValueForTheAction(id, other, new List<string> { "Administrator" }, "Approve"));
            Assert.False(routing.GetRoutingRuleValueForTheAction(id, other, new List<string> { "Other" }, "Approve"));
        }

        [Fact]
        public void NotificationsAreAppendedForTheUsersOfTheNewState()
        {
            WebHost.Begin();
            string follower = TestData.UniqueEmailAddress("follower");
            var notifications = new WorkflowEmailNotifications();
            long awaiting = notifications.GetNotificationStates().Single(s => s.WorkflowName == Lot && s.StateName == "AwaitingApproval").NotificationStateId;
            // The first listed mode is taken as the one to subscribe with.
            long immediate = notifications.GetNotificationModes().First().NotificationModeId;
            notifications.SaveNotificationStateModes(new List<NotificationStateModesInfo> { new NotificationStateModesInfo { UserName = follower, NotificationStateId = awaiting, NotificationModeId = immediate } });
            // A new set that can't be saved keeps the one saved before.
            Assert.Throws<WorkflowNotificationException>(() => new WorkflowEmailNotifications().SaveNotificationStateModes(
                new List<NotificationStateModesInfo> { new NotificationStateModesInfo { UserName = follower, NotificationStateId = -1, NotificationModeId = immediate } }));

            var manager = new WorkflowManager();
            // 50 keeps the lot in InManagement and 250 moves it to AwaitingApproval, the only
            // subscribed state.
            int stays = NewLot(manager, 50, follower), moves = NewLot(manager, 250, follower);
            manager.FireActionOnWorkflowInstance(stays, "IndividualLotManagement", follower, null, false);
            manager.FireActionOnWorkflowInstance(moves, "IndividualLotManagement", follower, null, false);

            // Notification rows are read straight from the data context, since the engine only
            // appends them.
            var rows = new BusinessObjectsDataContext(CruxConfigurationManager.GetCruxDBConnectionString())
                .NotificationInstances.Where(n => n.UserName == follower).ToList();
            var row = Assert.Single(rows);
            Assert.Equal(moves, row.WorkflowInstanceId);
            Assert.Equal("AwaitingApproval", row.StateName);
            Assert.Equal("A lot you follow changed state", row.NotificationSubject);
            Assert.Contains("quantity 250", row.NotificationBody);
            // The row is queued and not yet sent.
            Assert.False(row.NotificationSent);
            // Removes the subscription; the appended notification row remains.
            new WorkflowEmailNotifications().DeleteNotificationStateModesByUserName(follower);
        }

        [Fact]
        public void TheActionsPlugInIsInvokedUnlessAHoldingConditionNamesItsOwn()
        {
            // A unique name keeps this workflow file apart from other workflows and from earlier
            // runs.
            string name = "PlugInTest" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(WebHost.WebRoot, "Configuration/Workflows/" + name + ".xml");
            string plugin = "Crux.Tests.RecordingActivity, Crux.Tests";
            // Finish has two conditions in order. The first needs Urgent true and Reviewer x, goes
            // to Done and names no class. The second needs only Urgent true, goes to Review and
            // names ConditionActivity. The file is in place before WebHost.Begin runs.
            File.WriteAllText(file, "<Workflow Name='" + name + "' Type='Test' StartActivity='Open' EndActivity='Done' EmailNotificationsOnStateChange='false'><Activities>" +
                "<Activity Name='Open' State='Opened' DefaultAction='Start'><Actions><Action Name='Start' ResultantActivity='Open' ActionClass='" + plugin + "' />" +
                "<Action Name='Finish' ResultantActivity='Done' ActionClass='" + plugin + "'><Conditions><Condition ResultantActivity='Done'>" +
                "<SubCondition AttributeName='Urgent' DataType='bool' ConditionKey='Equal' Value1='true' /><SubCondition AttributeName='Reviewer' DataType='string' ConditionKey='Equal' Value1='x' /></Condition>" +
                "<Condition ResultantActivity='Review' ActionClass='Crux.Tests.ConditionActivity, Crux.Tests'>" +
                "<SubCondition AttributeName='Urgent' DataType='bool' ConditionKey='Equal' Value1='true' /></Condition></Conditions></Action></Actions></Activity>" +
                "<Activity Name='Review' State='InReview' /><Activity Name='Done' State='Done' /></Activities><RoutingRules /></Workflow>");
            try
            {
                WebHost.Begin();
                RecordingActivity.Calls.Clear();
                var manager = new WorkflowManager();
                // The start activity's default action runs its plug-in on the saved instance.
                int normal = manager.CreateWorkflowInstance(name, "Normal", "Start", "tester", "data");
                int urgent = manager.CreateWorkflowInstance(name, "Urgent", "Start", "tester", null);
                Assert.Equal(new[] { "RecordingActivity:Start:" + normal + ":data", "RecordingActivity:Start:" + urgent + ":" }, RecordingActivity.Calls);

                manager.SetAttribute(normal, new List<DbAttribute> { new DbAttribute { Name = "Urgent", Value = "false" } });
                // The attribute is named "urgent" while the conditions name "Urgent", yet the
                // second condition holds, so names match regardless of case.
                manager.SetAttribute(urgent, new List<DbAttribute> { new DbAttribute { Name = "urgent", Value = "true" } });
                RecordingActivity.Calls.Clear();
                // Urgent is false, so no condition holds: the action's own plug-in runs and its
                // ResultantActivity, Done, is taken.
                manager.FireActionOnWorkflowInstance(normal, "Finish", "tester", "n", false);
                // The first condition does not hold for the urgent instance: it has no Reviewer.
                manager.FireActionOnWorkflowInstance(urgent, "Finish", "tester", "u", false);

                // For the urgent instance only ConditionActivity is recorded, so the holding
                // condition's class replaces the action's plug-in instead of running beside it.
                Assert.Equal(new[] { "RecordingActivity:Finish:" + normal + ":n", "ConditionActivity:Finish:" + urgent + ":u" }, RecordingActivity.Calls);
                Assert.Equal("Done", new WorkflowManager().GetWorkflowInstance(normal).StateName);
                Assert.Equal("InReview", new WorkflowManager().GetWorkflowInstance(urgent).StateName);
            }
            finally
            {
                // Runs even when an assertion fails, so the workflow file never stays behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void TheHarnessPagesFireOnInstanceThreeAndClearInstanceFoursAuditTrail()
        {
            WebHost.Begin();
            // Instances 3 and 4 are fixed rows the harness pages act on; the trail count is the
            // baseline for the firing check.
            int trailBefore = new WorkflowManager().GetWorkflowInstanceAuditTrails(3).Count();
            // Two seconds of slack, so a clock tick between here and the firing still satisfies
            // the LastModifiedOn check.
            DateTime before = DateTime.Now.AddSeconds(-2);

            // Only a super administrator may use them, and only by their buttons: opening them changes nothing.
            string plain = TestData.UniqueEmailAddress("harness");
            // A user with no roles, to show that both pages refuse anyone who is not a super
            // administrator.
            TestData.NewUser(plain, "Harness1", TestData.CompanyID("Crux"), new string[0]);
            var user = new Browser().SignIn(plain, "Harness1");
            Assert.Equal("/Common/Error.aspx?id=804", user.Get("/TestHarness/Default.aspx").Url.PathAndQuery);
            Assert.Equal("/Common/Error.aspx?id=804", user.Get("/TestHarness.aspx").Url.PathAndQuery);
            var browser = new Browser().SignIn("admin", "admin").Get("/TestHarness/Default.aspx");
            // A plain GET of the harness page added no audit trail row.
            Assert.Equal(trailBefore, new WorkflowManager().GetWorkflowInstanceAuditTrails(3).Count());
            Assert.Contains("IndividualLotManagement fired on workflow instance 3", browser.Click("btnFire").Html);
            browser.Get("/TestHarness.aspx");
            // Opening the delete page alone deletes nothing.
            Assert.DoesNotContain("is deleted", browser.Html);
            Assert.Contains("audit trail of workflow instance 4 is deleted", browser.Click("btnDelete").Html);

            var manager = new WorkflowManager();
            WorkflowInstanceInformation three = manager.GetWorkflowInstance(3);
            Assert.Equal("IndividualLotManagement", three.ActionName);
            Assert.Equal("jdoe@mail.example", three.LastModifiedBy);
            Assert.True(three.LastModifiedOn >= before);
            // The button fired exactly one step, adding one row to instance 3's trail.
            Assert.Equal(trailBefore + 1, manager.GetWorkflowInstanceAuditTrails(3).Count());
            Assert.Empty(manager.GetWorkflowInstanceAuditTrails(4));
        }

        [Fact]
        public void NotificationSettingsAreSavedAndClearedOverHttp()
        {
            WebHost.Begin();
            string name = TestData.UniqueEmailAddress("settings");
            int company = new CruxSecurityManager().GetCompany("Crux").CompanyID;
            // Creates a user in the Crux company and gives it a hashed password, so it can sign
            // in.
            new UserFacade().SaveUser(new UserInformation { UserName = name, FirstName = "Nora", LastName = "Tester", CompanyID = company }, PasswordStorageType.Hashed, true);
            new PasswordFacade().ResetPassword(name, "Notify1", PasswordStorageType.Hashed, 3, true);
            // Maps each LotManagement state name to its id, so saved entries can be shown by name.
            var states = new WorkflowEmailNotifications().GetNotificationStates().Where(s => s.WorkflowName == Lot).ToDictionary(s => s.StateName, s => s.NotificationStateId);
            // Gives the stored set as sorted "State/ModeId" strings, so the order of storage does
            // not matter.
            Func<List<string>> saved = () => new WorkflowEmailNotifications().GetNotificationStateModeSetByUserId(name)
                .Select(m => states.First(s => s.Value == m.NotificationStateId).Key + "/" + m.NotificationModeId).OrderBy(s => s).ToList();

            var browser = new Browser().SignIn(name, "Notify1").Get("/Administration/Default.aspx").PostBack("lnkEmailNotification");
            Assert.EndsWith("/Administration/EmailNotification.aspx", browser.Url.AbsolutePath);
            Assert.Contains(">AwaitingApproval</a>", browser.Html);
            // Pulls the value of each check box in the mode list; the page offers exactly two
            // modes.
            string[] modes = Regex.Matches(browser.Html, "chkBoxListNotificationMode\\$\\d\"[^>]*value=\"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, modes.Length);

            // Only chkBoxListNotificationMode$1 is set here, yet the saved set has one entry per
            // chosen state and mode: 2 states × 2 modes = 4, so modes[0] goes in too.
            browser.Set(StateBox(browser, "InManagement").Groups[1].Value, "on").Set(StateBox(browser, "Closed").Groups[1].Value, "on").Set("chkBoxListNotificationMode$1", modes[1]).Click("btnSave");
            Assert.EndsWith("/Administration/Default.aspx", browser.Url.AbsolutePath);
            Assert.Equal(new[] { "Closed/" + modes[0], "Closed/" + modes[1], "InManagement/" + modes[0], "InManagement/" + modes[1] }, saved());

            browser.PostBack("lnkEmailNotification");
            // The page reopens with the saved states checked and others unchecked.
            Assert.Contains("checked", StateBox(browser, "InManagement").Value);
            Assert.DoesNotContain("checked", StateBox(browser, "New").Value);
            browser.Click("btnCancel");
            Assert.EndsWith("/Administration/Default.aspx", browser.Url.AbsolutePath);
            // Cancel returns to the administration page and leaves the saved set of four
            // untouched.
            Assert.Equal(4, saved().Count);

            browser.PostBack("lnkEmailNotification").Uncheck(StateBox(browser, "InManagement").Groups[1].Value).Uncheck(StateBox(browser, "Closed").Groups[1].Value).Click("btnSave");
            Assert.EndsWith("/Administration/Default.aspx", browser.Url.AbsolutePath);
            // Saving with no state checked clears the user's whole set.
            Assert.Empty(saved());
        }

        /// <summary>The tree's check box in front of the state's node (group 1: its name).</summary>
        private static Match StateBox(Browser browser, string state)
        {
            // Matches an input whose name contains treeViewNotificationStateList followed directly
            // by the link holding the state's text. Single throws unless exactly one such box
            // exists. The whole match includes the input's attributes, so callers can look for
            // "checked" in it.
            return Regex.Matches(browser.Html, "<input name=\"([^\"]*treeViewNotificationStateList[^\"]*)\"[^>]*/><a[^>]*>" + state + "</a>").Cast<Match>().Single();
        }
    }
}
