/*
 * Runs a form-driven installer that connects to a CRM web service with the credentials typed into
 * the form, then registers the plugin assemblies, steps, images and workflow activity types
 * described in a register XML file. The constructor first applies a culture read from
 * language.xml, so the designer's resources load in that language; Main_Load then fills in default
 * file paths. The install click validates the input, opens the log, builds the CrmService with its
 * token, URL and network credentials, stores it in _crmService, and hands the register path to
 * ImportPluginAssemblies. The other helpers merge and import site map, workflow, entity and form
 * customizations, or publish them; each receives the service and log as arguments, and most catch
 * their own failures, show them in a message box and the log, and return so later work can
 * continue.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web.Services.Protocols;
using Microsoft.Crm.Sdk;
using Microsoft.Crm.SdkTypeProxy;
using Microsoft.Crm.Sdk.Query;
using System.Net;

namespace nortafen
{
    public partial class Main : Form
    {

        #region Class level variables

		/// <summary>
		/// Created anew on each install click; the helper methods receive a parameter with the same
		/// name, which shadows this field inside them.
		/// </summary>
		public CrmService _crmService;
		public string _customizationsFile;
		public Uri _crmServiceUri;
        public pluginassembly pluginassembly;
        /// <summary>
        /// Both arrays are overwritten for every Solution element that ImportPluginAssemblies
        /// handles, so after a run they hold only the last assembly's steps and workflow types; an
        /// empty array, not null, stands for none.
        /// </summary>
        public SdkMessageProcessingStepRegistration[] steps;
        public plugintype[] workflowtypes;

        #endregion


        public Main()
        {
            //Set the display language according to the regional setting from language.xml
            local_setup();
            // InitializeComponent must run after local_setup because ApplyResources reads the
            // thread's CurrentUICulture; in the other order the controls would be built with the
            // default culture's texts and layout.
            InitializeComponent();
        }

        /// <summary>
        /// Reads a numeric culture identifier from language.xml and makes it the thread's culture.
        /// The path is resolved against the current working directory, not the executable folder. A
        /// missing file or non-numeric text throws out of the constructor, so the form never opens.
        /// </summary>
        private void local_setup()
        {
            string strReturn;
            int intCountry;
            XmlDocument thisDoc = new XmlDocument();
            thisDoc.Load("language.xml");
            if( thisDoc.HasChildNodes )
            {
                // FirstChild is the first node of the whole document, so the file must begin with
                // the element holding the number; if the file begins with an XML declaration, the
                // declaration's text is read instead and the conversion fails.
                XmlNode node = thisDoc.FirstChild;
                strReturn = node.InnerText;
                // Example: the text 1033 becomes the integer 1033 and then CultureInfo(1033); a
                // number that is not a valid culture identifier makes the CultureInfo constructor
                // throw.
                intCountry = Convert.ToInt32( strReturn );
                CultureInfo newCulture = new CultureInfo( intCountry );
                // Both cultures are set: CurrentCulture drives date and number formatting,
                // including the timestamps written to the log, and CurrentUICulture decides which
                // localized resource strings are chosen.
                Thread.CurrentThread.CurrentCulture = newCulture;
                Thread.CurrentThread.CurrentUICulture = newCulture;
            }
        }

        /// <summary>
        /// Runs the install on the UI thread in this order: default paths, required-field checks,
        /// log creation, connection, plugin assembly import, final status. Each web call blocks the
        /// form, so Refresh is called between stages to repaint the status label and progress bar.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            // Every message and log line is looked up by key in the "nortafen" resources of this
            // assembly, in the UI culture set by local_setup.
            ResourceManager rm = new System.Resources.ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());
            string startupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

			#region Sanity checks on data entry

			// Empty paths fall back to files beside the executable, the same values Main_Load puts
			// in; this also covers a path emptied by cancelling a file dialog.
			if ( txtRegisterFile.TextLength == 0 )
			{
				txtRegisterFile.Text = Path.Combine(startupPath, "register.xml");
			}
			if ( txtInstallLog.TextLength == 0 )
			{
				txtInstallLog.Text  = Path.Combine(startupPath, "event_management_install_log.txt");
			}
			// The five connection fields are checked in form order. The first empty one shows a
			// warning, receives focus and ends the click, so nothing is logged or sent until all
			// five are filled.
			if ( txtOrgName.TextLength == 0 )
			{
				System.Windows.Forms.MessageBox.Show(rm.GetString("msgMissingOrg"),rm.GetString("msgMissingData"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtOrgName.Focus();
				return;
			}
			if ( txtCRMServer.TextLength == 0 )
			{
				System.Windows.Forms.MessageBox.Show(rm.GetString("msgMissingServer"), rm.GetString("msgMissingData"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtCRMServer.Focus();
				return;
			}
			if ( txtDomain.TextLength == 0 )
			{
				System.Windows.Forms.MessageBox.Show(rm.GetString("msgMissingDomain"), rm.GetString("msgMissingData"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtDomain.Focus();
				return;
			}
			if ( txtUserName.TextLength == 0 )
			{
				System.Windows.Forms.MessageBox.Show(rm.GetString("msgMissingUserName"), rm.GetString("msgMissingData"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtUserName.Focus();
				return;
			}
			if ( txtPassword.TextLength == 0 )
			{
				System.Windows.Forms.MessageBox.Show(rm.GetString("msgMissingPassword"), rm.GetString("msgMissingData"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPassword.Focus();
				return;
			}

			#endregion

			#region Load parameters for the install

			XmlDocument xmlDoc = new XmlDocument();
				// The register file is parsed here before any connection is made, and
				// ImportPluginAssemblies loads it again itself. This load is outside any try
				// block, so a bad path or malformed XML throws out of the handler before the log
				// is created.
				xmlDoc.Load(txtRegisterFile.Text);

			// Created per click from the path in the text box; every later stage writes to this
			// instance, and most lines are prefixed with the local date and time.
			Log log = new Log(txtInstallLog.Text);
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgIntro"));
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgReadingRegistration"));

			#endregion

			#region Establish connection to CRM Server

			//Set Progress Bar Information
			stripProgressBar.Maximum = 180;
			// The bar runs from 0 to 180. This handler adds 20 for the connection and
			// ImportPluginAssemblies adds 20 more, then the end sets the value to the maximum.
			// Assigning any value above 180 throws, which limits what added stages may add.
			stripProgressBar.Minimum = 0; //default minimum
			stripProgressBar.Value = 0;
			
			//Show Status
			stripStatusLabel.Text = rm.GetString("msgCRMConnection");
			stripProgressBar.Value = stripProgressBar.Value + 20;
			this.Refresh();

			//Logging
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgCRMConnection"));

			//Set Authentication Token
			CrmAuthenticationToken crmToken = new CrmAuthenticationToken();
				// The token carries only the organization name; authentication itself comes from
				// the network credentials set below.
				crmToken.OrganizationName = txtOrgName.Text;

			//Reference CRM SDK Web Service
			_crmService = new CrmService();
				_crmService.Url = txtCRMServer.Text + "/MSCrmServices/2007/CrmService.asmx";
				_crmService.CrmAuthenticationTokenValue = crmToken;

			//Set Credentials
			NetworkCredential credentials = new NetworkCredential();
				credentials.Domain = txtDomain.Text;
				credentials.UserName = txtUserName.Text;
				credentials.Password = txtPassword.Text;
				// These credentials go with every request made through this service object,
				// including those made by the helper methods it is passed to.
				_crmService.Credentials = credentials;
				// Timeout is in milliseconds, so 600000 lets each single request run for up to ten
				// minutes before it fails.
				_crmService.Timeout=600000;

			//Keep the CRM Server address
			_crmServiceUri = new Uri(_crmService.Url);

			#endregion

			#region Import Custom Assemblies

			// Failures inside its try block are caught and reported within ImportPluginAssemblies,
			// so control returns here and the completion message below is still written after such
			// an error.
			ImportPluginAssemblies(txtRegisterFile.Text, _crmService,log);

			#endregion

			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgComplete"));
			stripStatusLabel.Text = rm.GetString("msgComplete");
			// Setting the value to Maximum, rather than adding to it, leaves the bar full
			// whichever stages ran.
			stripProgressBar.Value = stripProgressBar.Maximum;
			this.Refresh();

        }

		#region ImportSiteMap()

		/// <summary>
		/// Exports only the site map and checks for a SubArea with Id eservice_console under the
		/// Settings group of the Settings area. If that SubArea is absent, it adds one and imports
		/// the changed site map back with the same parameters. If the SubArea already exists, or
		/// the Settings group cannot be found, nothing is imported. The closing log line is written
		/// in every case, even after a caught error.
		/// </summary>
		private void ImportSiteMap(CrmService _crmService, Uri _crmServiceUri, Log log)
		{
			ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			try
			{
				stripStatusLabel.Text = rm.GetString("msgImportingSiteMap");
				stripProgressBar.Value = stripProgressBar.Value + 20;
				this.Refresh();

				//select the sitemap xml to import (we don't need anything else...making the export/import faster)
				StringBuilder parameterXml = new StringBuilder();
				// The parameter XML names only the sitemap node and leaves the entity, role,
				// workflow and settings lists empty, so both the export and the later import touch
				// only the site map.
				parameterXml.Append("<importexportxml>");
				parameterXml.Append("<entities></entities>");
				parameterXml.Append("<nodes>");
				parameterXml.Append("<node>sitemap</node>");
				parameterXml.Append("</nodes>");
				parameterXml.Append("<securityroles></securityroles>");
				parameterXml.Append("<workflows></workflows>");
				parameterXml.Append("<settings></settings>");
				parameterXml.Append("</importexportxml>");

				//do the export
				ExportXmlRequest export = new ExportXmlRequest();
				export.ParameterXml = parameterXml.ToString();
				ExportXmlResponse exportResponse = (ExportXmlResponse)_crmService.Execute(export);

				// Load the XML file from CRM.
				XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(exportResponse.ExportXml);

				// Check if the eService Console exists.
				XmlNode subAreaNode = xmlDoc.DocumentElement.SelectSingleNode("SiteMap/SiteMap/Area[@Id='Settings']/Group[@Id='Settings']/SubArea[@Id='eservice_console']");

				// The XPath is relative to the exported root element, whose SiteMap child wraps
				// the actual SiteMap element; both lookups depend on that nesting.
				if (subAreaNode == null)
				{
					XmlNode groupNode = xmlDoc.DocumentElement.SelectSingleNode("SiteMap/SiteMap/Area[@Id='Settings']/Group[@Id='Settings']");

					if (groupNode != null)
					{
						// Build the eService Console sitemap node to add dynamically.
						XmlElement newSubAreaNode = xmlDoc.CreateElement("SubArea");
						
						XmlAttribute newSubAreaIdNode = xmlDoc.CreateAttribute("Id");
							newSubAreaIdNode.Value = "eservice_console";
						XmlAttribute newSubAreaTitlesNode = xmlDoc.CreateAttribute("Title");
							newSubAreaTitlesNode.Value = "eService Console";
						XmlAttribute newSubAreaURLNode = xmlDoc.CreateAttribute("Url");
							newSubAreaURLNode.Value = string.Format("{0}://{1}:{2}/ISV/eService/EntityList.aspx", _crmServiceUri.Scheme, _crmServiceUri.Host, _crmServiceUri.Port);
						XmlAttribute newSubAreaParamsNode = xmlDoc.CreateAttribute("PassParams");
							newSubAreaParamsNode.Value = "1";

						newSubAreaNode.Attributes.Append(newSubAreaIdNode);
						newSubAreaNode.Attributes.Append(newSubAreaTitlesNode);
						newSubAreaNode.Attributes.Append(newSubAreaURLNode);
						newSubAreaNode.Attributes.Append(newSubAreaParamsNode);

						// Append eService Console sitemap node.
						groupNode.AppendChild(newSubAreaNode);

						//import the changes to the sitemap
						ImportXmlRequest import = new ImportXmlRequest();
						import.CustomizationXml = xmlDoc.InnerXml;
						import.ParameterXml = parameterXml.ToString();
						// The import sends the whole exported document, but the parameter XML
						// again limits it to the site map node.
						_crmService.Execute(import);
					}
				}
			}
			catch (SoapException se)
			{
				// For SOAP faults the fault detail text is appended to the message, so the
				// server-side error text appears together with the message.
				string errorMsg = string.Format(rm.GetString("errSiteMapSoap"), se.Message + se.Detail.InnerText, se.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(errorMsg);
			}
			catch (Exception ex)
			{
				string errorMsg = string.Format(rm.GetString("errSiteMap"), ex.Message, ex.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(errorMsg);
			}

			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportedSitemap"));
		}

		#endregion

		#region ImportWorkflows()

        /// <summary>
        /// Imports the workflows defined in a customizations file. It collects the workflowid
        /// attribute of every Workflows/Workflow element under the file's root and sends the whole
        /// file with a parameter list naming just those workflows. A Workflow element without a
        /// workflowid attribute throws inside the loop; the general catch handles it, and no import
        /// is sent at all.
        /// </summary>
        private void ImportWorkflows(string _customizationsFile, CrmService _crmService, Log log)
        {
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			stripStatusLabel.Text = rm.GetString("msgImportingWF");
            stripProgressBar.Value = stripProgressBar.Value + 20;
            this.Refresh();

			//log it
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportingWF"));

			try
			{
				//load the customizations file
				XmlDocument customizationsDoc = new XmlDocument();
					customizationsDoc.Load(_customizationsFile);
				XmlNodeList workflows = customizationsDoc.DocumentElement.SelectNodes("Workflows/Workflow");
                
				//build import params to only have the workflows node
				StringBuilder parameterXml = new StringBuilder();
				parameterXml.Append("<importexportxml>");
				parameterXml.Append("<entities></entities>");
				parameterXml.Append("<nodes></nodes>");
				parameterXml.Append("<securityroles></securityroles>");
				parameterXml.Append("<workflows>");
				// Example: workflows with ids A and B produce
				// <workflows><workflow>A</workflow><workflow>B</workflow></workflows>; when the
				// file has none, the list is sent empty.
				foreach (XmlNode workflow in workflows)
				{
					string workflowGuid = workflow.Attributes["workflowid"].Value;
					parameterXml.AppendFormat("<workflow>{0}</workflow>",workflowGuid);
				}
				parameterXml.Append("</workflows>");
				parameterXml.Append("<settings></settings>");
				parameterXml.Append("</importexportxml>");

				//import
				ImportXmlRequest import = new ImportXmlRequest();
				import.CustomizationXml = customizationsDoc.InnerXml;
				import.ParameterXml = parameterXml.ToString();
				// The whole file goes as CustomizationXml; the parameter XML decides which parts
				// of it are applied.
				_crmService.Execute(import);
			}
			catch (SoapException soapExp)
			{
				string errorMsg = string.Format(rm.GetString("errImportWFSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(errorMsg);
			}
			catch (Exception exp)
			{
				string errorMsg = string.Format(rm.GetString("errImportWF"), exp.Message, exp.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(errorMsg);
			}

			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportedWF"));
        }

		#endregion

		#region ImportCustomEntities()

        /// <summary>
        /// Imports the named custom entities from a customizations file in one request. The params
        /// array becomes the entity list, so a call with no names sends an empty entities element.
        /// This stage advances the progress bar by 40, twice as much as the other stages.
        /// </summary>
        private void ImportCustomEntities(string _customizationsFile, CrmService _crmService, Log log, params string[] entities)
        {
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			stripStatusLabel.Text = rm.GetString("msgImportingCustom");
            stripProgressBar.Value = stripProgressBar.Value + 40;
            this.Refresh();

			//log it
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportingCustom"));

			try
			{
				//load the customizations file
				XmlDocument customizationsDoc = new XmlDocument();
					customizationsDoc.Load(_customizationsFile);

				//build import params to only have custom entities node
				StringBuilder parameterXml = new StringBuilder();
				parameterXml.Append("<importexportxml>");
				parameterXml.Append("<entities>");
				foreach(string entity in entities)
				{					
					// Names are inserted as raw text, so they must match the entity names used
					// inside the customizations file.
					parameterXml.AppendFormat("<entity>{0}</entity>",entity);
				}
				parameterXml.Append("</entities>");
				parameterXml.Append("<nodes></nodes>");
				parameterXml.Append("<securityroles></securityroles>");
				parameterXml.Append("<workflows></workflows>");
				parameterXml.Append("<settings></settings>");
				parameterXml.Append("</importexportxml>");

				//import
				ImportXmlRequest import = new ImportXmlRequest();
				import.CustomizationXml = customizationsDoc.InnerXml;
				import.ParameterXml = parameterXml.ToString();
				_crmService.Execute(import);
			}
			catch (SoapException soapExp)
			{
				string errorMsg = string.Format(rm.GetString("errImportCustomSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception exp)
			{
				string errorMsg = string.Format(rm.GetString("errImportCustom"), exp.Message, exp.StackTrace);
				MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}

			// Unlike the other stages, this closing message is fixed English text rather than a
			// resource string, so it is not localized.
			log.Write(System.DateTime.Now.ToString() + " " + "Imported the Custom Entities");

        }

		#endregion

		#region ImportNativeFormsAndAttributes()

		/// <summary>
		/// Merges selected customizations from a file into each listed entity as it now exists on
		/// the server, then re-imports the merged result, one entity at a time. For each entity it
		/// exports that entity and copies over every attribute whose PhysicalName starts with
		/// elronex_ in any letter case; for contact it also adds one form field and its onchange
		/// script. Each entity has its own try block, so a failure is reported and the loop moves
		/// on. The file load before the loop is outside any try and throws to the caller.
		/// </summary>
		private void ImportNativeFormsAndAttributes(string _customizationsFile, CrmService _crmService, Log log, params string[] entities)
		{
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			stripStatusLabel.Text = rm.GetString("msgUpdateCRMEntities");
            stripProgressBar.Value = stripProgressBar.Value + 20;
            this.Refresh();

			//log it
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportingNewAttributes"));

			//load the exported entities customizations file
			XmlDocument customizationsDoc = new XmlDocument();
				customizationsDoc.Load(_customizationsFile);

			//build import params to only have native entity node
			StringBuilder parameterXml = new StringBuilder();
			parameterXml.Append("<importexportxml>");
			parameterXml.Append("<entities>");
			// {ENTITY_NAME} is a placeholder that each pass replaces with the current entity name,
			// so one template serves every entity, e.g. contact gives <entity>contact</entity>.
			parameterXml.Append("<entity>{ENTITY_NAME}</entity>");
			parameterXml.Append("</entities>");
			parameterXml.Append("<nodes ></nodes>");
			parameterXml.Append("<securityroles ></securityroles>");
			parameterXml.Append("<workflows ></workflows>");
			parameterXml.Append("<settings ></settings>");
			parameterXml.Append("</importexportxml>");

			foreach(string entity in entities)
			{
				//export native entities
				try
				{
					string paramXml = parameterXml.ToString().Replace("{ENTITY_NAME}", entity);

					ExportXmlRequest exportReq = new ExportXmlRequest();
					exportReq.ParameterXml = paramXml;
					// Because the entity is exported first, the import below sends the server's
					// own current definition plus the copied parts, not the file's full definition
					// of the entity.
					ExportXmlResponse exportResp = (ExportXmlResponse)_crmService.Execute(exportReq);

					// Load the existing entities XML file from CRM.
					XmlDocument existingCustomizationsDoc = new XmlDocument();
						existingCustomizationsDoc.LoadXml(exportResp.ExportXml);


					// The export was limited to one entity, so the first Entities/Entity is that
					// entity. Its FormXml holds the forms, and the form with type main is the one
					// edited.
					XmlNode existingCustomizationsRootNode = existingCustomizationsDoc.DocumentElement.SelectSingleNode("Entities/Entity/FormXml");
					XmlNode existingMainFormNode = existingCustomizationsRootNode.SelectSingleNode("forms/entity/form[@type='main']");

					// In the file, the entity is found by the name on its form definition, e.g.
					// for contact the Entity whose FormXml/forms/entity has name='contact'; the
					// next lookup takes that same FormXml directly. If the file has no such
					// entity, both are null and the SelectSingleNode call on the next line throws
					// into the catch below.
					XmlNode importedEntityNode = customizationsDoc.DocumentElement.SelectSingleNode(string.Format("Entities/Entity[FormXml[forms[entity[@name='{0}']]]]",entity));
					XmlNode importedRootFormNode = customizationsDoc.DocumentElement.SelectSingleNode(string.Format("Entities/Entity/FormXml[forms[entity[@name='{0}']]]",entity));
					XmlNode importedMainFormNode = importedRootFormNode.SelectSingleNode("forms/entity/form[@type='main']");

					XmlNode existingEntityAttributesNode = existingCustomizationsDoc.DocumentElement.SelectSingleNode("Entities/Entity/EntityInfo/entity/attributes");
					// Both attribute lists come from EntityInfo/entity/attributes. The selected
					// attributes from the file are appended into the exported list, replacing any
					// entry with the same PhysicalName.
					XmlNode importedEntityAttributesNode = importedEntityNode.SelectSingleNode("EntityInfo/entity/attributes");

					//copy the new elronex_ attributes from the new customizations xml to the existing one with a bunch of append calls
					AppendAttributesToXml(existingCustomizationsDoc, existingEntityAttributesNode,
											RetrieveELRONEXAttributes(importedEntityAttributesNode), log);

					// EntityName.contact.ToString() yields "contact", so this branch runs only for
					// that entity. The field is added to the form before its onchange script is
					// copied, so CopyOnChangeEvent can find the cell on the target form.
					if ( entity == (EntityName.contact).ToString() )
					{	
						// Workaround because CRM 3.0 doesn't support all the elements on imports/exports
						// Binary fields are a pain and the section ID attribute is not exported either. 
						ImportIndividualField(existingCustomizationsDoc, existingMainFormNode,
                                                importedMainFormNode, "elronex_event_managementsaccesslevel", log);
						CopyOnChangeEvent(existingCustomizationsDoc, existingMainFormNode,
												importedMainFormNode, "elronex_event_managementsaccesslevel", log);
					}
					
					//import
					ImportXmlRequest import = new ImportXmlRequest();
					import.CustomizationXml = existingCustomizationsDoc.InnerXml;
					import.ParameterXml = paramXml;
					// The import uses the same single-entity parameter XML as the export, so only
					// this entity is applied from the merged document.
					_crmService.Execute(import);
				}
				catch (SoapException soapExp)
				{
					string errorMsg = string.Format(rm.GetString("errFormImportSoap"), entity, soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
                    MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
				}
				catch (Exception exp)
				{
					string errorMsg = string.Format(rm.GetString("errFormImport"), entity, exp.Message, exp.StackTrace);
                    MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
				}

				//log it
				string msgOut = string.Format(rm.GetString("msgImportedBase"),(EntityName.contact).ToString(), (EntityName.systemuser).ToString());
				log.Write(System.DateTime.Now.ToString() + " " + msgOut );

			} //end of foreach
		}



		#endregion

		#region PublishEntities()

		/// <summary>
		/// Publishes the listed entities and the site map in one request, so the imported changes
		/// take effect. The parameter XML has only entities and nodes sections. AppendLine puts
		/// line breaks between entries, e.g. contact and systemuser give two &lt;entity&gt; lines
		/// followed by &lt;nodes&gt;&lt;node&gt;sitemap&lt;/node&gt;&lt;/nodes&gt;.
		/// </summary>
		private void PublishEntities(CrmService _crmService, Log log, params string[] entities)
		{
			ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			stripStatusLabel.Text = rm.GetString("msgPublishingCustomizations");
			stripProgressBar.Value = stripProgressBar.Value + 20;
			this.Refresh();

			//log it
			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgPublishingCustomizations"));

			//build publish params with the entities and the siteMap node
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("<importexportxml><entities>");
				//add entities to publish
				for (int i = 0; i < entities.Length; i++)
				{
					sb.AppendLine(string.Format("<entity>{0}</entity>",entities[i]));
				}
				sb.AppendLine("</entities>");
				sb.Append("<nodes>");
				sb.Append("<node>sitemap</node>");
				sb.Append("</nodes>");
				sb.Append("</importexportxml>");

				//publish it!
				PublishXmlRequest publish = new PublishXmlRequest();
				publish.ParameterXml = sb.ToString();
				_crmService.Execute(publish);
			}
			catch( SoapException so )
			{
                string errorMsg = string.Format(rm.GetString("errPublishSoap"), so.Message + so.Detail.InnerText, so.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception e)
			{
				string errorMsg = string.Format("errPublish", e.Message, e.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}

			log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgPublished"));
		}

		#endregion

		#region RetrieveELRONEXAttributes()

		/// <summary>
		/// Returns the direct attribute children whose PhysicalName starts with elronex_, ignoring
		/// letter case. XPath 1.0 has no lower-case function, so translate maps A–Z to a–z before
		/// starts-with; e.g. ELRONEX_Level and elronex_level both match, while xelronex_a does not.
		/// </summary>
		private static XmlNodeList RetrieveELRONEXAttributes(XmlNode attributesNode)
		{
			string xPathStatement = "attribute[starts-with(translate(@PhysicalName, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz'), 'elronex_')]";
			return attributesNode.SelectNodes(xPathStatement);
		}

		#endregion

		#region AppendAttributesToXml()

        //Use this method to add individual attribute node to xml
		private void AppendAttributesToXml(XmlDocument xmlDoc, XmlNode attributesNode, XmlNodeList attributeNodes, Log log)
		{
            // Copies each given attribute node into attributesNode of xmlDoc, first removing an
            // existing entry with the same PhysicalName, so the list never holds two with that
            // name; a replaced entry moves to the end. The PhysicalName comparison here is exact
            // and therefore case-sensitive, while the selection in RetrieveELRONEXAttributes is
            // not.
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			try
			{
				// An empty list leaves the document unchanged. A node without a PhysicalName
				// attribute throws, which stops the remaining copies and is reported below.
				for (int i = 0; i < attributeNodes.Count; i++)
				{
					//to Avoid potential errors - First Removing the Node if Exists Already
					XmlNode xmlExistingNode =
						attributesNode.SelectSingleNode(string.Format("attribute[@PhysicalName='{0}']",
							attributeNodes[i].Attributes["PhysicalName"].Value));

					// After the removal, ImportNode with deep set to true copies the node into
					// xmlDoc, because the source nodes belong to another document and appending
					// them directly would throw.
					if (xmlExistingNode != null)
					attributesNode.RemoveChild(xmlExistingNode);

					//Adding Node
					attributesNode.AppendChild(xmlDoc.ImportNode(attributeNodes[i], true));
				}
			}
			catch (SoapException soapExp)
			{
				string errorMsg = string.Format(rm.GetString("errAppendAttributesToXmlSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception exp)
			{
				string errorMsg = string.Format(rm.GetString("errAppendAttributesToXml"), exp.Message, exp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
		}

		#endregion

		#region ImportIndividualField()

		/// <summary>
		/// Attempts to add the matching field from one form structure to another
		/// </summary>
		/// <param name="exportedDoc">This document is the one that has been retrieved through
		/// an export and the form will be added to this tree and will be loaded into the instance </param>
		/// <param name="exportedMainFormNode"> The root node for the part of the form that we are modifying </param>
		/// <param name="importedMainFormNode"> The node that we are importing the field from </param>
		/// <param name="fieldName"> the attribute name we are importing </param>
		private static void ImportIndividualField(XmlDocument exportedDoc, XmlNode exportedMainFormNode, XmlNode importedMainFormNode, string fieldName, Log log)
		{
            // Does nothing when the field's control is already on the target form. Otherwise it
            // builds a new row holding a copy of the source cell plus one empty cell, and appends
            // the row to the first tabs/tab/sections/section/rows element in document order on the
            // target main form. If the source form lacks that control, cellNode is null,
            // ImportNode throws, and the catch blocks report it.
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			try
			{
				// Make sure we don't already have this field on the form
				if (!CheckIfFieldExistsOnForm(exportedMainFormNode, fieldName))
				{
					//Find the import cell so that we can insert a row with that field
					//into the existing form
					XmlNode cellNode = importedMainFormNode.SelectSingleNode(
                        string.Format("tabs/tab/sections/section/rows/row/cell[control[@id='{0}']]", fieldName));

					XmlElement fieldRowElement = exportedDoc.CreateElement("row");
					fieldRowElement.AppendChild(exportedDoc.ImportNode(cellNode, true));

					XmlDocumentFragment emptyCellFrag = exportedDoc.CreateDocumentFragment();
                    // The fragment is parsed in the context of exportedDoc, so the empty cell is
                    // owned by that document and can be appended without ImportNode; it sits
                    // beside the copied cell in the new row.
                    emptyCellFrag.InnerXml = "<cell showlabel='true' rowspan='1' colspan='1' >\r\n\t\t\t\t\t\t<labels>\r\n\t\t\t\t\t\t\t<label description='' languagecode='1033' />\r\n\t\t\t\t\t\t</labels>\r\n\t\t\t\t\t</cell>";
					fieldRowElement.AppendChild(emptyCellFrag);

					// If the target form has no rows element, this is null, AppendChild throws
					// into the catch, and the form stays without the field.
					XmlNode rowsNode = exportedMainFormNode.SelectSingleNode("tabs/tab/sections/section/rows");
					rowsNode.AppendChild(fieldRowElement);
				}
			}
			catch (SoapException soapExp)
			{
				string errorMsg = string.Format(rm.GetString("errImportIndFieldSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception exp)
			{
				string errorMsg = string.Format(rm.GetString("errImportIndField"), exp.Message, exp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
		}

		#endregion

		#region CheckIfFieldExistsOnForm()

		/// <summary>
		/// True when any cell in any section of any tab holds a control whose id equals fieldName
		/// exactly. fieldName must not contain a single quote, because it is placed inside a quoted
		/// XPath literal.
		/// </summary>
		private static bool CheckIfFieldExistsOnForm(XmlNode formNode, string fieldName)
		{
			return (null != formNode.SelectSingleNode(
                string.Format("tabs/tab/sections/section/rows/row/cell/control[@id='{0}']", fieldName)));
		}

		#endregion

		#region CopyOnChangeEvent()

        /// <summary>
        /// Brings the onchange event of a field's cell on the source form to the same field on the
        /// target form. If the source has no onchange event, only a log line is written. If the
        /// target cell is missing, the whole cell is added through ImportIndividualField. If the
        /// target cell has no onchange event, the source event is deep-copied into its events
        /// element, which is created first if absent. If both have one, the source script text is
        /// appended to the target's.
        /// </summary>
        private static void CopyOnChangeEvent(XmlDocument docTo, XmlNode mainFormNodeTo, XmlNode mainFormNodeFrom,
                                                    string attributeName, Log log)
		{
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			try
			{
				XmlNode newCellNodeTo = mainFormNodeTo.SelectSingleNode(
					string.Format("tabs/tab/sections/section/rows/row/cell[control[@id='{0}']]", attributeName));

				XmlNode eventNodeTo = null;
				if (newCellNodeTo != null)
					eventNodeTo = newCellNodeTo.SelectSingleNode("events/event[@name='onchange']");

				XmlNode newCellNodeFrom = mainFormNodeFrom.SelectSingleNode(
					string.Format("tabs/tab/sections/section/rows/row/cell[control[@id='{0}']]", attributeName)
					);

				// If the source form has no cell for the field, newCellNodeFrom is null and this
				// call throws into the general catch.
				XmlNode eventNodeFrom = newCellNodeFrom.SelectSingleNode("events/event[@name='onchange']");

				if (null != eventNodeFrom)
				{
					if (newCellNodeTo != null)
					{
						if (null == eventNodeTo)
						{
							XmlNode existingEventsNode = newCellNodeTo.SelectSingleNode("events");
							if (existingEventsNode == null)
							{
								XmlElement eventsElement = docTo.CreateElement("events");
								newCellNodeTo.AppendChild(eventsElement);
								existingEventsNode = newCellNodeTo.SelectSingleNode("events");
							}
							XmlNode importedEventNode = docTo.ImportNode(eventNodeFrom, true);
							existingEventsNode.AppendChild(importedEventNode);
						}
						else
						{
							// Both scripts must be held in a CDATA section that is the first child
							// of script; otherwise the cast yields null and the next line throws.
							// Example: target "a();" and source "b();" become "a();" +
							// Environment.NewLine + "b();", which is a();\r\nb(); on Windows.
							XmlCDataSection cDataFrom = eventNodeFrom.SelectSingleNode("script").FirstChild as XmlCDataSection;
							XmlCDataSection cDataTo = eventNodeTo.SelectSingleNode("script").FirstChild as XmlCDataSection;
							cDataTo.Value = cDataTo.Value + Environment.NewLine + cDataFrom.Value;
						}
					}
					else
						ImportIndividualField(docTo, mainFormNodeTo, mainFormNodeFrom, attributeName, log);
				}
				else
					log.Write(string.Format(rm.GetString("errMissingAttribute"), attributeName));

			}
			catch (SoapException soapExp)
			{
				string errorMsg = string.Format(rm.GetString("errCopyOnChangeSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception exp)
			{
				string errorMsg = string.Format(rm.GetString("errCopyOnChange"), exp.Message, exp.StackTrace);
					MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
		}

		#endregion

        #region ImportPluginAssemblies()

		/// <summary>
        /// Imports custom assemblies, steps, and images into the CRM Server.
		/// </summary>
		/// <param name="registerXmlPath">Path to Register.xml.</param>
		/// <param name="_crmService">CrmService object.</param>
		/// <param name="log">Log object.</param>
        private void ImportPluginAssemblies(string registerXmlPath, CrmService _crmService, Log log)
        {
            // Handles each Solution element of the register file in document order. It unregisters
            // any server assembly with the same name, registers the assembly and its steps in one
            // request, then creates its workflow activity types linked to the new assembly id. One
            // try block surrounds the whole loop, so the first failure stops all remaining
            // Solution elements, and those already registered stay registered.
            ResourceManager rm = new ResourceManager("nortafen", Assembly.GetExecutingAssembly());

            log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportingCustomAssemblies"));
            stripProgressBar.Value = stripProgressBar.Value + 20;
            stripStatusLabel.Text = rm.GetString("msgImportingCustomAssemblies");
            this.Refresh();

			try
            {
                // Register node has one or more Solution nodes, each with the Assembly and related elements
                // Load each Solution node and apply it to plugin objects

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(registerXmlPath);
                // GetElementsByTagName matches Solution elements at any depth, not only children
                // of the root.
                XmlNodeList SolutionNodes = xmlDoc.GetElementsByTagName("Solution");

				foreach (XmlNode SolutionNode in SolutionNodes)
                {
                    // Solution elements without an Assembly attribute are skipped entirely,
                    // including any WorkflowTypes or Steps they contain.
                    if (SolutionNode.Attributes["Assembly"] != null)
                    {
                        // This node references an actual assembly and steps, not just Workflow activities

                        // Get some info about the assembly from the file
                        FileInfo fileInfo = new FileInfo(SolutionNode.Attributes["Assembly"].Value);
                        // FileInfo resolves a relative path against the current working directory.
                        // The assembly is loaded to read its full name, and its bytes are read
                        // separately for the upload; the loaded assembly stays in this process
                        // until it exits.
                        Assembly assembly = Assembly.LoadFile(fileInfo.FullName);
                        byte[] assemblyBytes = File.ReadAllBytes(fileInfo.FullName);

                        //Split the Assembly info and Public key
                        //Following this source pattern: Name, Version=x.x.x.x, 
                        //    Culture=neutral, PublicKeyToken=xxxxxxxxxxxxxxxx
                        string[] AssInfo = assembly.GetName().FullName.Split(",= ".ToCharArray(),
                                                                            StringSplitOptions.RemoveEmptyEntries);

                        // Create a plugin object for the assembly
                        pluginassembly plugin = new pluginassembly();
                        // The assembly's bytes travel inside the request as Base64 text, which is
                        // about a third larger than the file.
                        plugin.content = Convert.ToBase64String(assemblyBytes);
                        plugin.culture = AssInfo[4];
                        plugin.name = AssInfo[0];
                        plugin.publickeytoken = AssInfo[6];

                        plugin.sourcetype = new Picklist();
                        // SourceType is a required attribute holding an integer: a missing
                        // attribute throws a NullReferenceException and a non-number a
                        // FormatException, and both are caught below.
                        plugin.sourcetype.Value = Convert.ToInt32(SolutionNode.Attributes["SourceType"].Value);
                        plugin.version = AssInfo[2];

                        // Any existing assemblies with this name are unregistered before the new
                        // registration; errors there are reported inside DeleteDuplicateAssemblies
                        // and do not stop this registration.
                        DeleteDuplicateAssemblies(plugin.name, _crmService, log);
                        

                        // Import Workflow activities now - while we still have this node
                        XmlNodeList workflowTypeNodes = SolutionNode.SelectNodes("WorkflowTypes/WorkflowType");
                        // The array is sized from the node count even when that count is zero, so
                        // the later foreach does nothing for a solution without WorkflowTypes.
                        // Each WorkflowType element must have TypeName and FriendlyName
                        // attributes.
                        workflowtypes = new plugintype[workflowTypeNodes.Count];
                        if (workflowTypeNodes.Count > 0)
                        {
                            // WorkflowTypes are a subset of the actual plugintype definitions. 
                            // They are required in addition to the rest
                            for (int i = 0; i < workflowTypeNodes.Count; i++)
                            {
                                workflowtypes[i] = new plugintype();
                                workflowtypes[i].typename = workflowTypeNodes[i].Attributes["TypeName"].Value;
                                workflowtypes[i].friendlyname = workflowTypeNodes[i].Attributes["FriendlyName"].Value;
                            }
                        }

                        // Step registration - no Workflow activities or Custom workflows here
                        XmlNodeList stepNodes = SolutionNode.SelectNodes(".//Steps/Step");
                        // Each Step must carry every attribute read below. The optional ones may
                        // be empty strings but not absent, because a missing one throws and ends
                        // the whole import.
                        steps = new SdkMessageProcessingStepRegistration[stepNodes.Count];
                        if (stepNodes.Count > 0)
                        {
                            for (int i = 0; i < stepNodes.Count; i++)
                            {
                                steps[i] = new SdkMessageProcessingStepRegistration();
                                steps[i].CustomConfiguration = stepNodes[i].Attributes["CustomConfiguration"].Value;
                                steps[i].Description = stepNodes[i].Attributes["Description"].Value;
                                // InvocationSource, Mode, Stage and SupportedDeployment are copied
                                // as plain integers from the file, so the file must hold the
                                // numeric values the service expects.
                                steps[i].InvocationSource = Convert.ToInt32(stepNodes[i].Attributes["InvocationSource"].Value);
                                steps[i].MessageName = stepNodes[i].Attributes["MessageName"].Value;
                                steps[i].Mode = Convert.ToInt32(stepNodes[i].Attributes["Mode"].Value);
                                steps[i].PluginTypeFriendlyName = stepNodes[i].Attributes["PluginTypeFriendlyName"].Value;
                                steps[i].PluginTypeName = stepNodes[i].Attributes["PluginTypeName"].Value;
                                steps[i].Stage = Convert.ToInt32(stepNodes[i].Attributes["Stage"].Value);
                                steps[i].SupportedDeployment = Convert.ToInt32(stepNodes[i].Attributes["SupportedDeployment"].Value);

                                // These attributes may be empty
                                string attribString = stepNodes[i].Attributes["FilteringAttributes"].Value;
                                // Empty strings leave FilteringAttributes, ImpersonatingUserId,
                                // PrimaryEntityName and SecondaryEntityName unset instead of
                                // sending an empty value. A non-empty ImpersonatingUserId must
                                // parse as a Guid, or the Guid constructor throws.
                                if (attribString.Length > 0)
                                    steps[i].FilteringAttributes = stepNodes[i].Attributes["FilteringAttributes"].Value;

                                string uid = stepNodes[i].Attributes["ImpersonatingUserId"].Value;
                                if (uid.Length > 0)
                                    steps[i].ImpersonatingUserId = new Guid(stepNodes[i].Attributes["ImpersonatingUserId"].Value);

                                string primEntity = stepNodes[i].Attributes["PrimaryEntityName"].Value;
                                if (primEntity.Length > 0)
                                    steps[i].PrimaryEntityName = stepNodes[i].Attributes["PrimaryEntityName"].Value;

                                string secondEntity = stepNodes[i].Attributes["SecondaryEntityName"].Value;
                                if (secondEntity.Length > 0)
                                    steps[i].SecondaryEntityName = stepNodes[i].Attributes["SecondaryEntityName"].Value;

                                // Handle Images, if any
                                XmlNodeList imageNodes = stepNodes[i].SelectNodes("Images/Image");
                                // Steps without Image children keep Images unset.
                                if (imageNodes.Count > 0)
                                {
                                    steps[i].Images = new SdkMessageProcessingStepImageRegistration[imageNodes.Count];
                                    for (int j = 0; j < imageNodes.Count; j++)
                                    {
                                        steps[i].Images[j] = new SdkMessageProcessingStepImageRegistration();
                                        steps[i].Images[j].EntityAlias = imageNodes[j].Attributes["EntityAlias"].Value;
                                        steps[i].Images[j].ImageType = Convert.ToInt32(imageNodes[j].Attributes["ImageType"].Value);
                                        steps[i].Images[j].MessagePropertyName = imageNodes[j].Attributes["MessagePropertyName"].Value;
                                        // Image attributes are split on commas without trimming:
                                        // "name,fullname" gives [name, fullname], "name, fullname"
                                        // keeps a leading space on the second entry, and an empty
                                        // attribute yields one empty entry.
                                        string attribs = imageNodes[j].Attributes["Attributes"].Value;
                                        if (attribs != null)
                                            steps[i].Images[j].Attributes = attribs.Split(",".ToCharArray());
                                    }
                                }
                            }
                        }

                        // Register the steps, if any
                        RegisterSolutionRequest sreq = new RegisterSolutionRequest();
                        // The assembly and all of its steps go in this one request; with no steps,
                        // the array sent is empty.
                        sreq.PluginAssembly = plugin;
                        sreq.Steps = steps;

                        // Register plugin and Steps in one request
                        RegisterSolutionResponse sres = 
                            (RegisterSolutionResponse)_crmService.Execute(sreq);

                        // Register the workflow types last
                        foreach (plugintype workflowtype in workflowtypes)
                        {
                            // Workflow types are created only after registration, because each
                            // needs the PluginAssemblyId from the response. They are linked
                            // through a Lookup of type pluginassembly and flagged as workflow
                            // activities.
                            workflowtype.pluginassemblyid = new Lookup();
                            workflowtype.pluginassemblyid.type = EntityName.pluginassembly.ToString();
                            workflowtype.pluginassemblyid.Value = sres.PluginAssemblyId;

                            workflowtype.isworkflowactivity = new CrmBoolean();
                            workflowtype.isworkflowactivity.Value = true;

                            // Each type is a separate Create call, so a failure part-way leaves
                            // the earlier types created.
                            _crmService.Create(workflowtype);
                        }
                    }
                }
            }
			catch (SoapException soapExp)
			{
                // The register path is put into the message so the log shows which file failed.
                string errorMsg = 
                    string.Format(rm.GetString("errImportCustomAssembliesSoap"), 
                                registerXmlPath, soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}
			catch (Exception exp)
			{
                string errorMsg =
                    string.Format(rm.GetString("errImportCustomAssemblies"), 
                                registerXmlPath, exp.Message, exp.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
			}

            // This line is written even after a caught failure, so it does not by itself mean
            // success; an error line above it shows what failed.
            log.Write(System.DateTime.Now.ToString() + " " + rm.GetString("msgImportedCustomAssemblies"));
        }

        #endregion
		
        #region Delete Assemblies
		
        /// <summary>
        /// Finds every pluginassembly whose name equals assemblyName exactly, unregisters each by
        /// its id, and returns how many were found. The count is taken before unregistering, so it
        /// is returned even if an unregister call fails; a failed query returns 0.
        /// </summary>
        private static int DeleteDuplicateAssemblies(string assemblyName, CrmService _crmService, Log log)
        {
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

            int dupesMatchCount = 0;

            //query
            try
            {
                ColumnSet assems = new ColumnSet();
                // "pluginassembly" plus "id" gives the key column pluginassemblyid, which is read
                // below to address each unregister request.
                assems.AddColumns(new string[] { EntityName.pluginassembly.ToString() + "id", "name" });

                ConditionExpression assemCondition = new ConditionExpression();
                assemCondition.AttributeName = "name";
                assemCondition.Operator = ConditionOperator.Equal;
                // The only condition is equality on name, so a registration with the same name but
                // another version is also removed.
                assemCondition.Values = new object[] { assemblyName };

                FilterExpression assemFilter = new FilterExpression();
                assemFilter.FilterOperator = LogicalOperator.And;
                assemFilter.AddCondition(assemCondition);

                QueryExpression assemQuery = new QueryExpression();
                assemQuery.ColumnSet = assems;
                assemQuery.Criteria = assemFilter;
                assemQuery.EntityName = EntityName.pluginassembly.ToString();

                RetrieveMultipleRequest assemRequest = new RetrieveMultipleRequest();
                assemRequest.Query = assemQuery;

                RetrieveMultipleResponse assemResults =
                      (RetrieveMultipleResponse)_crmService.Execute(assemRequest);

                dupesMatchCount = assemResults.BusinessEntityCollection.BusinessEntities.Count;

                if (dupesMatchCount > 0)
                {
                    for (int i = 0; i < dupesMatchCount; i++)
                    {
                        pluginassembly thisassem =
                            (pluginassembly)assemResults.BusinessEntityCollection.BusinessEntities[i];

                        // Removes plugin assembly and its plugin types and 
                        // the Steps associated with those plugin types
                        // Does NOT delete Workflow Assemblies
                        UnregisterSolutionRequest ureq = new UnregisterSolutionRequest();
                        ureq.PluginAssemblyId = thisassem.pluginassemblyid.Value;
                        _crmService.Execute(ureq);
                    }
                }
            }
            catch (SoapException soapExp)
            {
                string errorMsg = string.Format(rm.GetString("errDeleteDupesSoap"), soapExp.Message + soapExp.Detail.InnerText, soapExp.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
            }
            catch (Exception exp)
            {
                string errorMsg = string.Format(rm.GetString("errDeleteDupes"), exp.Message, exp.StackTrace);
                MessageBox.Show(errorMsg, rm.GetString("msgInstallError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Write(System.DateTime.Now.ToString() + " " + errorMsg);
            }

            return dupesMatchCount;
        }

        #endregion

		/// <summary>
		/// Lets the user browse for the register file, starting beside the executable with
		/// register.xml preselected and the XML filter chosen. The dialog result is not checked: on
		/// Cancel, FileName keeps its preset value, so the text box is reset to the default path.
		/// </summary>
		private void btnSelectRegister_Click(object sender, EventArgs e)
		{
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			OpenFileDialog od1 = new OpenFileDialog();
			string startupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

			od1.InitialDirectory = startupPath;
            // The filter string alternates display text and pattern, separated by |, giving two
            // entries, XML files and all files; FilterIndex 1 selects the first.
            od1.Filter = rm.GetString("msgXmlFiles") + " (*.xml)|*.xml|" + rm.GetString("msgAllFiles") + " (*.*)|*.*";
			od1.FileName = Path.Combine(startupPath, "register.xml");
			od1.FilterIndex = 1;
			od1.RestoreDirectory = true;
			od1.ShowDialog();
			txtRegisterFile.Text = od1.FileName;
		}

		/// <summary>
		/// Lets the user pick an existing log file; the dialog result is not checked here either.
		/// No FileName is preset, so Cancel leaves it empty and empties the text box, until
		/// btnInstall_Click fills in the default log path.
		/// </summary>
		private void btnSelectLogFile_Click(object sender, EventArgs e)
		{
            ResourceManager rm = new ResourceManager("nortafen", System.Reflection.Assembly.GetExecutingAssembly());

			OpenFileDialog od1 = new OpenFileDialog();
			string startupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			
			od1.InitialDirectory = startupPath + "\\eservice_install_log.txt";
			od1.Filter = rm.GetString("msgTxtFiles") + " (*.txt)|*.txt|" + rm.GetString("msgAllFiles") + " (*.*)|*.*";
			od1.FilterIndex = 1;
			od1.RestoreDirectory = true;
			od1.ShowDialog();
			txtInstallLog.Text = od1.FileName;
		}

		/// <summary>
		/// Runs after the constructor has built the controls and fills both path boxes with files
		/// in the executable's folder; the install click applies the same defaults if either box is
		/// later emptied.
		/// </summary>
		private void Main_Load(object sender, EventArgs e)
		{
			string startupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);

			txtInstallLog.Text = Path.Combine(startupPath, "event_management_install_log.txt");
			txtRegisterFile.Text = Path.Combine(startupPath, "register.xml");
		}

	}
}
