/*
 * Drives Main's install button end to end. Each test writes a registration file naming one
 * assembly, one workflow type and the two steps in Steps, then clicks btnInstall and closes every
 * modal box it raises, keeping each box's caption. The results are read back through CRM queries,
 * Main's workflowtypes and steps fields, the status strip and the install log. xUnit builds a new
 * instance per test, so each test gets its own Main and temp files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Crm.Sdk;
using Microsoft.Crm.Sdk.Query;
using Microsoft.Crm.SdkTypeProxy;
using Xunit;

namespace nortafen.Tests
{
    public class InstallTests : Window
    {
        /// <summary>
        /// The first step leaves FilteringAttributes, ImpersonatingUserId and SecondaryEntityName
        /// empty and has one image. The second fills them in and has no Images element. Together
        /// they cover both the empty-to-null mapping and the absent-images case.
        /// </summary>
        const string Steps = @"<Steps>
      <Step CustomConfiguration='' Description='Create of contact' InvocationSource='0' MessageName='Create' Mode='0'
            PluginTypeFriendlyName='Contact create' PluginTypeName='Crm.ContactPlugin' Stage='50' SupportedDeployment='0'
            FilteringAttributes='' ImpersonatingUserId='' PrimaryEntityName='contact' SecondaryEntityName=''>
        <Images><Image EntityAlias='pre' ImageType='0' MessagePropertyName='Target' Attributes='firstname,lastname' /></Images>
      </Step>
      <Step CustomConfiguration='audit' Description='Update of account' InvocationSource='1' MessageName='Update' Mode='1'
            PluginTypeFriendlyName='Account update' PluginTypeName='Crm.AccountPlugin' Stage='10' SupportedDeployment='2'
            FilteringAttributes='name,telephone1' ImpersonatingUserId='7d6ab7e1-f4a0-4ed9-9d37-3c55b0e9f3a1'
            PrimaryEntityName='account' SecondaryEntityName='contact' />
    </Steps>";

        readonly string registerFile = Path.GetTempFileName();
        readonly string logFile = Path.GetTempFileName();
        readonly List<string> captions = new List<string>();

        public InstallTests()
        {
            // The log file is removed so a test can tell whether the install wrote anything; the
            // empty-field test relies on it staying absent.
            File.Delete(logFile);
            Get<TextBox>("txtRegisterFile").Text = registerFile;
            Get<TextBox>("txtInstallLog").Text = logFile;
            Get<TextBox>("txtOrgName").Text = "org";
            Get<TextBox>("txtCRMServer").Text = "http://localhost:5555";
            Get<TextBox>("txtDomain").Text = "domain";
            Get<TextBox>("txtUserName").Text = "user";
            Get<TextBox>("txtPassword").Text = "password";
        }

        void Install(string assembly)
        {
            File.WriteAllText(registerFile, string.Format(@"<Register>
  <Solution Assembly='{0}' SourceType='0'>
    <WorkflowTypes><WorkflowType TypeName='Crm.ApproveActivity' FriendlyName='Approve' /></WorkflowTypes>
    {1}
  </Solution>
</Register>", assembly, Steps));
            // Each message box shown during the install has its caption recorded and is closed,
            // which lets the click return; an empty captions list means no box appeared.
            Click("btnInstall", box => { captions.Add(box.Text); box.Close(); });
        }

        // Asks the CRM server the way Main does.
        static List<BusinessEntity> Registered(string entity, string attribute, string value)
        {
            var query = new QueryExpression { EntityName = entity, Criteria = new FilterExpression() };
            query.Criteria.AddCondition(new ConditionExpression
            {
                AttributeName = attribute, Operator = ConditionOperator.Equal, Values = new object[] { value }
            });
            var response = (RetrieveMultipleResponse)new CrmService().Execute(new RetrieveMultipleRequest { Query = query });
            return response.BusinessEntityCollection.BusinessEntities;
        }

        [Fact]
        public void Install_registers_assembly_steps_images_and_workflow_types()
        {
            Install("Microsoft.Crm.Sdk.dll");

            Assert.Empty(captions);
            // The assembly is looked up by name without the .dll extension, and Single fails if
            // the install left none or more than one.
            var assembly = (pluginassembly)Registered("pluginassembly", "name", "Microsoft.Crm.Sdk").Single();
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes("Microsoft.Crm.Sdk.dll")), assembly.content);
            Assert.Equal(new[] { "1.0.0.0", "neutral", "null" }, new[] { assembly.version, assembly.culture, assembly.publickeytoken });

            var workflowType = main.workflowtypes.Single();
            Assert.Equal(new[] { "Crm.ApproveActivity", "Approve" }, new[] { workflowType.typename, workflowType.friendlyname });
            // The workflow type must carry the id the server gave the stored assembly.
            Assert.Equal(assembly.pluginassemblyid.Value, workflowType.pluginassemblyid.Value);
            Assert.True(workflowType.isworkflowactivity.Value);
            Assert.Contains(workflowType, Registered("plugintype", "typename", "Crm.ApproveActivity"));

            Assert.Equal(2, main.steps.Length);
            var image = main.steps[0].Images.Single();
            Assert.Equal(new[] { "firstname", "lastname" }, image.Attributes);
            Assert.Equal(new object[] { "pre", 0, "Target" }, new object[] { image.EntityAlias, image.ImageType, image.MessagePropertyName });
            // Empty attributes in the file come back as null strings, and an empty
            // ImpersonatingUserId comes back as Guid.Empty rather than empty text.
            Assert.Null(main.steps[0].FilteringAttributes);
            Assert.Equal(Guid.Empty, main.steps[0].ImpersonatingUserId);
            Assert.Null(main.steps[0].SecondaryEntityName);
            var step = main.steps[1];
            // Numeric attributes are parsed to ints, so InvocationSource 1, Stage 10 and
            // SupportedDeployment 2 compare as numbers.
            Assert.Equal(new object[] { "audit", "Update of account", 1, "Update", 1, "Account update", "Crm.AccountPlugin", 10, 2 },
                new object[] { step.CustomConfiguration, step.Description, step.InvocationSource, step.MessageName, step.Mode,
                    step.PluginTypeFriendlyName, step.PluginTypeName, step.Stage, step.SupportedDeployment });
            Assert.Equal(new object[] { "name,telephone1", new Guid("7d6ab7e1-f4a0-4ed9-9d37-3c55b0e9f3a1"), "account", "contact" },
                new object[] { step.FilteringAttributes, step.ImpersonatingUserId, step.PrimaryEntityName, step.SecondaryEntityName });
            Assert.Null(step.Images);

            var statusStrip = Get<StatusStrip>("statusStrip");
            Assert.Equal(180, ((ToolStripProgressBar)statusStrip.Items[0]).Value);
            Assert.Equal("Install complete", statusStrip.Items[1].Text);
            string[] expected = { "Starting the install", "Reading the registration file", "Connecting to the CRM server",
                "Importing the plug-in assemblies", "Imported the plug-in assemblies", "Install complete" };
            string[] lines = File.ReadAllLines(logFile);
            Assert.Equal(expected.Length, lines.Length);
            // Each line is matched only by its ending, a space and then the stage text, so
            // anything written before it goes unchecked; the count check above keeps extra or
            // missing stages from passing.
            for (int i = 0; i < lines.Length; i++)
                Assert.EndsWith(" " + expected[i], lines[i]);
        }

        [Fact]
        public void Install_again_replaces_the_registered_assembly()
        {
            Install("Microsoft.Crm.Sdk.dll");
            var first = (pluginassembly)Registered("pluginassembly", "name", "Microsoft.Crm.Sdk").Single();
            Install("Microsoft.Crm.Sdk.dll");

            var second = (pluginassembly)Registered("pluginassembly", "name", "Microsoft.Crm.Sdk").Single();
            // Single on the second lookup shows the first registration was removed, and the
            // differing id shows it was registered anew rather than kept.
            Assert.NotEqual(first.pluginassemblyid.Value, second.pluginassemblyid.Value);
            Assert.Empty(captions);
        }

        [Fact]
        public void Install_with_an_empty_field_warns_focuses_it_and_sends_nothing()
        {
            Get<TextBox>("txtPassword").Text = "";
            // missing.dll would raise an install error if anything were read, so a lone Missing
            // data caption shows that validation stopped the install first.
            Install("missing.dll");

            Assert.Equal(new[] { "Missing data" }, captions);
            Assert.Same(Get<TextBox>("txtPassword"), main.ActiveControl);
            Assert.False(File.Exists(logFile));
        }

        [Fact]
        public void Install_of_a_missing_assembly_reports_it_and_still_completes()
        {
            // A missing assembly file is reported in a box captioned Install error, yet the
            // install still goes on to log its final stage.
            Install("missing.dll");

            Assert.Equal(new[] { "Install error" }, captions);
            string log = File.ReadAllText(logFile);
            Assert.Contains("Could not import the plug-in assemblies of " + registerFile, log);
            Assert.EndsWith("Install complete" + Environment.NewLine, log);
        }
    }
}
