/*
 * Defines help keyword strings for server object editors, forms and property pages, and links each
 * one to a web help topic name. The static constructor sets every keyword field and then calls
 * RegisterWebKeywords. That method builds one dictionary keyed by those fields and passes it to
 * CommonHelpKeywords.AddWebKeywordTable. Because the table reads the fields, it can be built only
 * after they are set. Both steps run once, the first time any member of the class is touched.
 * Several keywords share one topic, so the mapping is many to one.
 */
namespace HelpKeywords
{
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Has no instance members. Every field is static and holds its value only after the static
  /// constructor has run.
  /// </summary>
  internal sealed class EditorHelpKeywords
  {
    /// <summary>
    /// Keywords for a form and a dialog. As static readonly fields, these can be assigned only in
    /// the static constructor. Each holds the dotted name of the page or form it identifies and
    /// also serves as a key in the web keyword table.
    /// </summary>
    public static readonly string ConfirmDatabaseDeleteFormName;
    public static readonly string ColumnEditorName;
    /// <summary>
    /// Keywords for the top-level security lists. All five, from UsersPageName through
    /// SqlDatabaseSecurityPageName, map to Security_Manager_Window, so a help request from any of
    /// them reaches the same topic.
    /// </summary>
    public static readonly string UsersPageName;
    public static readonly string RolesPageName;
    public static readonly string AppRolesPageName;
    public static readonly string LoginsPageName;
    public static readonly string SqlDatabaseSecurityPageName;
    /// <summary>
    /// Login editor pages. Each of the four gets its own topic ending in
    /// _Login_Editor_Security_Manager. LoginsServerRolesName lacks the Page suffix that its
    /// neighbours use.
    /// </summary>
    public static readonly string LoginsGeneralPageName;
    public static readonly string LoginsUserMappingPageName;
    public static readonly string LoginsServerRolesName;
    public static readonly string LoginsServerPermissionsPageName;
    /// <summary>
    /// User editor pages: General, Owned Schemas, Role Membership and Object Privileges, with
    /// topics ending in _User_Editor_Security_Manager. The privileges page maps to a topic that
    /// begins Object_Permissions, so a search of topics by the field's wording won't find it.
    /// </summary>
    public static readonly string UsersGeneralPageName;
    public static readonly string UsersOwnedSchemasPageName;
    public static readonly string UsersRoleMembershipPageName;
    public static readonly string UserObjectPrivilegesPageName;
    /// <summary>
    /// Role editor pages, laid out like the user pages. For example, RoleMembersPageName maps to
    /// Role_Members_Role_Editor_Security_Manager.
    /// </summary>
    public static readonly string RolesGeneralPageName;
    public static readonly string RolesOwnedSchemasPageName;
    public static readonly string RoleMembersPageName;
    public static readonly string RolesObjectPrivilegesPageName;
    /// <summary>
    /// Application role pages: three fields, one fewer than the user and role groups, with topics
    /// ending in _Application_Role_Editor_Security_Manager.
    /// </summary>
    public static readonly string ApplicationRolesGeneralPageName;
    public static readonly string ApplicationRolesOwnedSchemasPageName;
    public static readonly string ApplicationRolesObjectPrivilegesPageName;
    /// <summary>
    /// The schema keyword's table entry is placed last in RegisterWebKeywords, apart from the
    /// security pages, yet maps to Schemas_Editor_Security_Manager. Position in the initializer has
    /// no effect on lookups by key.
    /// </summary>
    public static readonly string SchemaGeneralEditorPageName;
    /// <summary>
    /// The check and default constraint editors each map to their own _Properties_Dialog_Box topic.
    /// </summary>
    public static readonly string CheckConstraintEditorName;
    public static readonly string DefaultConstraintEditorName;
    /// <summary>
    /// Foreign key pages. General maps to Foreign_Key_Properties_Dialog_Box and Advanced maps to
    /// Advanced_Foreign_Key_Properties_Dialog_Box. The General topic therefore has no General_
    /// prefix, unlike the key and index groups.
    /// </summary>
    public static readonly string ForeignKeyEditorGeneralPageName;
    public static readonly string ForeignKeyEditorAdvancedPageName;
    /// <summary>
    /// Its string has an extra DatabaseDiagram segment in the dotted name, and it maps to
    /// Virtual_Relation_Manager_Window.
    /// </summary>
    public static readonly string VirtualRelationManagerName;
    /// <summary>
    /// Primary key property pages: General, Options, Storage and Fragmentation. Topic names put the
    /// page kind first, so PrimaryKeyStoragePropertiesPageName maps to
    /// Storage_Primary_Key_Properties_Dialog_Box.
    /// </summary>
    public static readonly string PrimaryKeyGeneralPropertiesPageName;
    public static readonly string PrimaryKeyOptionsPropertiesPageName;
    public static readonly string PrimaryKeyStoragePropertiesPageName;
    public static readonly string PrimaryKeyFragmentationPropertiesPageName;
    /// <summary>
    /// Unique key pages follow the same four-page pattern and topic naming as the primary key
    /// pages.
    /// </summary>
    public static readonly string UniqueKeyGeneralPropertiesPageName;
    public static readonly string UniqueKeyOptionsPropertiesPageName;
    public static readonly string UniqueKeyStoragePropertiesPageName;
    public static readonly string UniqueKeyFragmentationPropertiesPageName;
    /// <summary>
    /// The single statistics keyword maps to General_Statistics_Properties_Dialog_Box.
    /// </summary>
    public static readonly string StatisticsEditorName;
    /// <summary>
    /// Clustered and nonclustered index pages come in the same four kinds. Topic names spell the
    /// nonclustered form with a hyphen, so NonClusteredIndexOptionsPageName maps to
    /// Options_Non-Clustered_Index_Properties_Dialog_Box.
    /// </summary>
    public static readonly string ClusteredIndexGeneralPageName;
    public static readonly string ClusteredIndexOptionsPageName;
    public static readonly string ClusteredIndexStoragePageName;
    public static readonly string ClusteredIndexFragmentationPageName;
    public static readonly string NonClusteredIndexGeneralPageName;
    public static readonly string NonClusteredIndexOptionsPageName;
    public static readonly string NonClusteredIndexStoragePageName;
    public static readonly string NonClusteredIndexFragmentationPageName;
    /// <summary>
    /// Primary and secondary XML index pages have only General and Options keywords, so no storage
    /// or fragmentation keyword exists for them here.
    /// </summary>
    public static readonly string PrimaryXmlIndexGeneralPageName;
    public static readonly string PrimaryXmlIndexOptionsPageName;
    public static readonly string SecondaryXmlIndexGeneralPageName;
    public static readonly string SecondaryXmlIndexOptionsPageName;
    /// <summary>
    /// Spatial index pages have General, Options and Storage keywords, but none for Fragmentation.
    /// </summary>
    public static readonly string SpatialIndexGeneralPageName;
    public static readonly string SpatialIndexOptionsPageName;
    public static readonly string SpatialIndexStoragePageName;
    /// <summary>
    /// Columnstore index pages, clustered and nonclustered, three each. The nonclustered topics
    /// again use the hyphenated Non-Clustered spelling.
    /// </summary>
    public static readonly string ClusteredColumnstoreIndexGeneralPageName;
    public static readonly string ClusteredColumnstoreIndexOptionsPageName;
    public static readonly string ClusteredColumnstoreIndexStoragePageName;
    public static readonly string NonClusteredColumnstoreIndexGeneralPageName;
    public static readonly string NonClusteredColumnstoreIndexOptionsPageName;
    public static readonly string NonClusteredColumnstoreIndexStoragePageName;
    /// <summary>
    /// Table editor pages. The general page maps to Columns_Table_Editor rather than to a General_
    /// topic. The storage field is named TableEditorStoragePageName, with Editor before Storage,
    /// unlike its siblings.
    /// </summary>
    public static readonly string TableGeneralEditorPageName;
    public static readonly string TableConstraintsEditorPageName;
    public static readonly string TableIndexesEditorPageName;
    public static readonly string TableStatisticsEditorPageName;
    public static readonly string TableTriggersEditorPageName;
    public static readonly string TableEditorStoragePageName;
    /// <summary>
    /// View editor pages. The general page maps to Query_Text_View_Editor and the query design page
    /// to Query_Design_View_Editor.
    /// </summary>
    public static readonly string ViewGeneralEditorPageName;
    public static readonly string ViewQueryDesignEditorPageName;
    public static readonly string ViewIndexesEditorPageName;
    public static readonly string ViewStatisticsEditorPageName;
    public static readonly string ViewTriggersEditorPageName;

    /// <summary>
    /// Because this is an explicit static constructor, the runtime runs it exactly at the first
    /// access to any static member, not earlier. Any exception thrown here, including one from
    /// building the keyword table, surfaces as TypeInitializationException. After that, every later
    /// use of the class fails for the rest of the process.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static EditorHelpKeywords()
    {
      // Each value is the full dotted name of its page or form under one shared prefix. A new
      // keyword needs both an assignment here and an entry in RegisterWebKeywords, or it is left
      // out of the web keyword table.
      EditorHelpKeywords.ConfirmDatabaseDeleteFormName = "Devart.DbForge.SqlServer.ConfirmDatabaseDeleteForm";
      EditorHelpKeywords.ColumnEditorName = "Devart.DbForge.SqlServer.ColumnEditor";
      EditorHelpKeywords.UsersPageName = "Devart.DbForge.SqlServer.UsersPage";
      EditorHelpKeywords.RolesPageName = "Devart.DbForge.SqlServer.RolesPage";
      EditorHelpKeywords.AppRolesPageName = "Devart.DbForge.SqlServer.AppRolesPage";
      EditorHelpKeywords.LoginsPageName = "Devart.DbForge.SqlServer.LoginsPage";
      EditorHelpKeywords.SqlDatabaseSecurityPageName = "Devart.DbForge.SqlServer.SqlDatabaseSecurityPage";
      EditorHelpKeywords.LoginsGeneralPageName = "Devart.DbForge.SqlServer.LoginsGeneralPage";
      EditorHelpKeywords.LoginsUserMappingPageName = "Devart.DbForge.SqlServer.LoginsUserMappingPage";
      EditorHelpKeywords.LoginsServerRolesName = "Devart.DbForge.SqlServer.LoginsServerRoles";
      EditorHelpKeywords.LoginsServerPermissionsPageName = "Devart.DbForge.SqlServer.LoginsServerPermissionsPage";
      EditorHelpKeywords.UsersGeneralPageName = "Devart.DbForge.SqlServer.UsersGeneralPage";
      EditorHelpKeywords.UsersOwnedSchemasPageName = "Devart.DbForge.SqlServer.UsersOwnedSchemasPage";
      EditorHelpKeywords.UsersRoleMembershipPageName = "Devart.DbForge.SqlServer.UsersRoleMembershipPage";
      EditorHelpKeywords.UserObjectPrivilegesPageName = "Devart.DbForge.SqlServer.UserObjectPrivilegesPage";
      EditorHelpKeywords.RolesGeneralPageName = "Devart.DbForge.SqlServer.RolesGeneralPage";
      EditorHelpKeywords.RolesOwnedSchemasPageName = "Devart.DbForge.SqlServer.RolesOwnedSchemasPage";
      EditorHelpKeywords.RoleMembersPageName = "Devart.DbForge.SqlServer.RoleMembersPage";
      EditorHelpKeywords.RolesObjectPrivilegesPageName = "Devart.DbForge.SqlServer.RolesObjectPrivilegesPage";
      EditorHelpKeywords.ApplicationRolesGeneralPageName = "Devart.DbForge.SqlServer.ApplicationRolesGeneralPage";
      EditorHelpKeywords.ApplicationRolesOwnedSchemasPageName = "Devart.DbForge.SqlServer.ApplicationRolesOwnedSchemasPage";
      EditorHelpKeywords.ApplicationRolesObjectPrivilegesPageName = "Devart.DbForge.SqlServer.ApplicationRolesObjectPrivilegesPage";
      EditorHelpKeywords.SchemaGeneralEditorPageName = "Devart.DbForge.SqlServer.SchemaGeneralEditorPage";
      EditorHelpKeywords.CheckConstraintEditorName = "Devart.DbForge.SqlServer.CheckConstraintEditor";
      EditorHelpKeywords.DefaultConstraintEditorName = "Devart.DbForge.SqlServer.DefaultkConstraintEditor";
      EditorHelpKeywords.ForeignKeyEditorGeneralPageName = "Devart.DbForge.SqlServer.ForeignKeyEditorGeneralPage";
      EditorHelpKeywords.ForeignKeyEditorAdvancedPageName = "Devart.DbForge.SqlServer.ForeignKeyEditorAdvancedPage";
      EditorHelpKeywords.VirtualRelationManagerName = "Devart.DbForge.SqlServer.DatabaseDiagram.VirtualRelationManager";
      EditorHelpKeywords.PrimaryKeyGeneralPropertiesPageName = "Devart.DbForge.SqlServer.PrimaryKeyGeneralPropertiesPage";
      EditorHelpKeywords.PrimaryKeyOptionsPropertiesPageName = "Devart.DbForge.SqlServer.PrimaryKeyOptionsPropertiesPage";
      EditorHelpKeywords.PrimaryKeyStoragePropertiesPageName = "Devart.DbForge.SqlServer.PrimaryKeyStoragePropertiesPage";
      EditorHelpKeywords.PrimaryKeyFragmentationPropertiesPageName = "Devart.DbForge.SqlServer.PrimaryKeyFragmentationPropertiesPage";
      EditorHelpKeywords.UniqueKeyGeneralPropertiesPageName = "Devart.DbForge.SqlServer.UniqueKeyGeneralPropertiesPage";
      EditorHelpKeywords.UniqueKeyOptionsPropertiesPageName = "Devart.DbForge.SqlServer.UniqueKeyOptionsPropertiesPage";
      EditorHelpKeywords.UniqueKeyStoragePropertiesPageName = "Devart.DbForge.SqlServer.UniqueKeyStoragePropertiesPage";
      EditorHelpKeywords.UniqueKeyFragmentationPropertiesPageName = "Devart.DbForge.SqlServer.UniqueKeyFragmentationPropertiesPage";
      EditorHelpKeywords.StatisticsEditorName = "Devart.DbForge.SqlServer.StatisticsEditor";
      EditorHelpKeywords.ClusteredIndexGeneralPageName = "Devart.DbForge.SqlServer.ClusteredIndexGeneralPage";
      EditorHelpKeywords.ClusteredIndexOptionsPageName = "Devart.DbForge.SqlServer.ClusteredIndexOptionsPage";
      EditorHelpKeywords.ClusteredIndexStoragePageName = "Devart.DbForge.SqlServer.ClusteredIndexStoragePage";
      EditorHelpKeywords.ClusteredIndexFragmentationPageName = "Devart.DbForge.SqlServer.ClusteredIndexFragmentationPage";
      EditorHelpKeywords.NonClusteredIndexGeneralPageName = "Devart.DbForge.SqlServer.NonClusteredIndexGeneralPage";
      EditorHelpKeywords.NonClusteredIndexOptionsPageName = "Devart.DbForge.SqlServer.NonClusteredIndexOptionsPage";
      EditorHelpKeywords.NonClusteredIndexStoragePageName = "Devart.DbForge.SqlServer.NonClusteredIndexStoragePage";
      EditorHelpKeywords.NonClusteredIndexFragmentationPageName = "Devart.DbForge.SqlServer.NonClusteredIndexFragmentationPage";
      EditorHelpKeywords.PrimaryXmlIndexGeneralPageName = "Devart.DbForge.SqlServer.PrimaryXmlIndexGeneralPage";
      EditorHelpKeywords.PrimaryXmlIndexOptionsPageName = "Devart.DbForge.SqlServer.PrimaryXmlIndexOptionsPage";
      EditorHelpKeywords.SecondaryXmlIndexGeneralPageName = "Devart.DbForge.SqlServer.SecondaryXmlIndexGeneralPage";
      EditorHelpKeywords.SecondaryXmlIndexOptionsPageName = "Devart.DbForge.SqlServer.SecondaryXmlIndexOptionsPage";
      EditorHelpKeywords.SpatialIndexGeneralPageName = "Devart.DbForge.SqlServer.SpatialIndexGeneralPage";
      EditorHelpKeywords.SpatialIndexOptionsPageName = "Devart.DbForge.SqlServer.SpatialIndexOptionsPage";
      EditorHelpKeywords.SpatialIndexStoragePageName = "Devart.DbForge.SqlServer.SpatialIndexStoragePage";
      EditorHelpKeywords.ClusteredColumnstoreIndexGeneralPageName = "Devart.DbForge.SqlServer.ClusteredColumnstoreIndexGeneralPage";
      EditorHelpKeywords.ClusteredColumnstoreIndexOptionsPageName = "Devart.DbForge.SqlServer.ClusteredColumnstoreIndexOptionsPage";
      EditorHelpKeywords.ClusteredColumnstoreIndexStoragePageName = "Devart.DbForge.SqlServer.ClusteredColumnstoreIndexStoragePage";
      EditorHelpKeywords.NonClusteredColumnstoreIndexGeneralPageName = "Devart.DbForge.SqlServer.NonClusteredColumnstoreIndexGeneralPage";
      EditorHelpKeywords.NonClusteredColumnstoreIndexOptionsPageName = "Devart.DbForge.SqlServer.NonClusteredColumnstoreIndexOptionsPage";
      EditorHelpKeywords.NonClusteredColumnstoreIndexStoragePageName = "Devart.DbForge.SqlServer.NonClusteredColumnstoreIndexStoragePage";
      EditorHelpKeywords.TableGeneralEditorPageName = "Devart.DbForge.SqlServer.TableGeneralEditorPage";
      EditorHelpKeywords.TableConstraintsEditorPageName = "Devart.DbForge.SqlServer.TableConstraintsEditorPage";
      EditorHelpKeywords.TableIndexesEditorPageName = "Devart.DbForge.SqlServer.TableIndexesEditorPage";
      EditorHelpKeywords.TableStatisticsEditorPageName = "Devart.DbForge.SqlServer.TableStatisticsEditorPage";
      EditorHelpKeywords.TableTriggersEditorPageName = "Devart.DbForge.SqlServer.TableTriggersEditorPage";
      EditorHelpKeywords.TableEditorStoragePageName = "Devart.DbForge.SqlServer.TableEditorStoragePage";
      EditorHelpKeywords.ViewGeneralEditorPageName = "Devart.DbForge.SqlServer.ViewGeneralEditorPage";
      EditorHelpKeywords.ViewQueryDesignEditorPageName = "Devart.DbForge.SqlServer.ViewQueryDesignEditorPage";
      EditorHelpKeywords.ViewIndexesEditorPageName = "Devart.DbForge.SqlServer.ViewIndexesEditorPage";
      EditorHelpKeywords.ViewStatisticsEditorPageName = "Devart.DbForge.SqlServer.ViewStatisticsEditorPage";
      EditorHelpKeywords.ViewTriggersEditorPageName = "Devart.DbForge.SqlServer.ViewTriggersEditorPage";
      // This call must stay last, after every field is set. If it ran above any assignment, that
      // field would still be null when used as a dictionary key, and Dictionary.Add would throw
      // ArgumentNullException.
      EditorHelpKeywords.RegisterWebKeywords();
    }

    /// <summary>
    /// Builds a keyword-to-topic map with a collection initializer, which calls Dictionary.Add once
    /// per entry. Add throws ArgumentException on a repeated key, so two fields holding the same
    /// string would break class initialization. Repeated values, such as the shared security
    /// manager topic, are allowed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RegisterWebKeywords()
    {
      // Passes the finished table to CommonHelpKeywords.AddWebKeywordTable, which decides how it
      // is stored. A traced lookup: ForeignKeyEditorAdvancedPageName holds the dotted name ending
      // in ForeignKeyEditorAdvancedPage, and that key yields
      // Advanced_Foreign_Key_Properties_Dialog_Box. The VirtualRelationManagerName entry sits
      // between the two foreign key entries, which does not change any lookup.
      Devart.Shell.Common.CommonHelpKeywords.AddWebKeywordTable(new Dictionary<string, string>()
      {
        { EditorHelpKeywords.ConfirmDatabaseDeleteFormName, "Delete_Database" },
        { EditorHelpKeywords.ColumnEditorName, "Column_Properties_Dialog_Box" },
        { EditorHelpKeywords.UsersPageName, "Security_Manager_Window" },
        { EditorHelpKeywords.RolesPageName, "Security_Manager_Window" },
        { EditorHelpKeywords.AppRolesPageName, "Security_Manager_Window" },
        { EditorHelpKeywords.LoginsPageName, "Security_Manager_Window" },
        { EditorHelpKeywords.SqlDatabaseSecurityPageName, "Security_Manager_Window" },
        { EditorHelpKeywords.LoginsGeneralPageName, "General_Login_Editor_Security_Manager" },
        { EditorHelpKeywords.LoginsUserMappingPageName, "User_Mapping_Login_Editor_Security_Manager" },
        { EditorHelpKeywords.LoginsServerRolesName, "Server_Roles_Login_Editor_Security_Manager" },
        { EditorHelpKeywords.LoginsServerPermissionsPageName, "Server_Permissions_Login_Editor_Security_Manager" },
        { EditorHelpKeywords.UsersGeneralPageName, "General_User_Editor_Security_Manager" },
        { EditorHelpKeywords.UsersOwnedSchemasPageName, "Owned_Schemas_User_Editor_Security_Manager" },
        { EditorHelpKeywords.UsersRoleMembershipPageName, "Role_Membership_User_Editor_Security_Manager" },
        { EditorHelpKeywords.UserObjectPrivilegesPageName, "Object_Permissions_User_Editor_Security_Manager" },
        { EditorHelpKeywords.RolesGeneralPageName, "General_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.RolesOwnedSchemasPageName, "Owned_Schemas_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.RoleMembersPageName, "Role_Members_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.RolesObjectPrivilegesPageName, "Object_Permissions_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.ApplicationRolesGeneralPageName, "General_Application_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.ApplicationRolesOwnedSchemasPageName, "Owned_Schemas_Application_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.ApplicationRolesObjectPrivilegesPageName, "Object_Permissions_Application_Role_Editor_Security_Manager" },
        { EditorHelpKeywords.CheckConstraintEditorName, "Check_Constraint_Properties_Dialog_Box" },
        { EditorHelpKeywords.DefaultConstraintEditorName, "Default_Constraint_Properties_Dialog_Box" },
        { EditorHelpKeywords.ForeignKeyEditorGeneralPageName, "Foreign_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.VirtualRelationManagerName, "Virtual_Relation_Manager_Window" },
        { EditorHelpKeywords.ForeignKeyEditorAdvancedPageName, "Advanced_Foreign_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryKeyGeneralPropertiesPageName, "General_Primary_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryKeyOptionsPropertiesPageName, "Options_Primary_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryKeyStoragePropertiesPageName, "Storage_Primary_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryKeyFragmentationPropertiesPageName, "Fragmentation_Primary_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.UniqueKeyGeneralPropertiesPageName, "General_Unique_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.UniqueKeyOptionsPropertiesPageName, "Options_Unique_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.UniqueKeyStoragePropertiesPageName, "Storage_Unique_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.UniqueKeyFragmentationPropertiesPageName, "Fragmentation_Unique_Key_Properties_Dialog_Box" },
        { EditorHelpKeywords.StatisticsEditorName, "General_Statistics_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredIndexGeneralPageName, "General_Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredIndexOptionsPageName, "Options_Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredIndexStoragePageName, "Storage_Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredIndexFragmentationPageName, "Fragmentation_Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredIndexGeneralPageName, "General_Non-Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredIndexOptionsPageName, "Options_Non-Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredIndexStoragePageName, "Storage_Non-Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredIndexFragmentationPageName, "Fragmentation_Non-Clustered_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryXmlIndexGeneralPageName, "General_Primary_XML_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.PrimaryXmlIndexOptionsPageName, "Options_Primary_XML_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.SecondaryXmlIndexGeneralPageName, "General_Secondary_XML_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.SecondaryXmlIndexOptionsPageName, "Options_Secondary_XML_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.SpatialIndexGeneralPageName, "General_Spatial_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.SpatialIndexOptionsPageName, "Options_Spatial_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.SpatialIndexStoragePageName, "Storage_Spatial_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredColumnstoreIndexGeneralPageName, "General_Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredColumnstoreIndexOptionsPageName, "Options_Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.ClusteredColumnstoreIndexStoragePageName, "Storage_Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredColumnstoreIndexGeneralPageName, "General_Non-Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredColumnstoreIndexOptionsPageName, "Options_Non-Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.NonClusteredColumnstoreIndexStoragePageName, "Storage_Non-Clustered_Columnstore_Index_Properties_Dialog_Box" },
        { EditorHelpKeywords.TableGeneralEditorPageName, "Columns_Table_Editor" },
        { EditorHelpKeywords.TableConstraintsEditorPageName, "Constraints_Table_Editor" },
        { EditorHelpKeywords.TableIndexesEditorPageName, "Indexes_Table_Editor" },
        { EditorHelpKeywords.TableStatisticsEditorPageName, "Statistics_Table_Editor" },
        { EditorHelpKeywords.TableTriggersEditorPageName, "Triggers_Table_Editor" },
        { EditorHelpKeywords.TableEditorStoragePageName, "Storage_Table_Editor" },
        { EditorHelpKeywords.ViewGeneralEditorPageName, "Query_Text_View_Editor" },
        { EditorHelpKeywords.ViewQueryDesignEditorPageName, "Query_Design_View_Editor" },
        { EditorHelpKeywords.ViewIndexesEditorPageName, "Indexes_View_Editor" },
        { EditorHelpKeywords.ViewStatisticsEditorPageName, "Statistics_View_Editor" },
        { EditorHelpKeywords.ViewTriggersEditorPageName, "Triggers_View_Editor" },
        { EditorHelpKeywords.SchemaGeneralEditorPageName, "Schemas_Editor_Security_Manager" }
      });
    }
  }
}
