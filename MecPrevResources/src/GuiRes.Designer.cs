namespace MecPrev.Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class GuiRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GuiRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MecPrev.Resources.GuiRes", typeof(GuiRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddCost {
            get {
                return ResourceManager.GetString("AddCost", resourceCulture);
            }
        }
        
        public static string AddMachine {
            get {
                return ResourceManager.GetString("AddMachine", resourceCulture);
            }
        }
        
        public static string Bore {
            get {
                return ResourceManager.GetString("Bore", resourceCulture);
            }
        }
        
        public static string Boring {
            get {
                return ResourceManager.GetString("Boring", resourceCulture);
            }
        }
        
        public static string btnAddInchThread {
            get {
                return ResourceManager.GetString("btnAddInchThread", resourceCulture);
            }
        }
        
        public static string btnAddMaterial {
            get {
                return ResourceManager.GetString("btnAddMaterial", resourceCulture);
            }
        }
        
        public static string btnAddMetricThread {
            get {
                return ResourceManager.GetString("btnAddMetricThread", resourceCulture);
            }
        }
        
        public static string btnAddPrice {
            get {
                return ResourceManager.GetString("btnAddPrice", resourceCulture);
            }
        }
        
        public static string btnAddTableRow {
            get {
                return ResourceManager.GetString("btnAddTableRow", resourceCulture);
            }
        }
        
        public static string btnAddTool {
            get {
                return ResourceManager.GetString("btnAddTool", resourceCulture);
            }
        }
        
        public static string btnCalculate {
            get {
                return ResourceManager.GetString("btnCalculate", resourceCulture);
            }
        }
        
        public static string btnDelMateriale {
            get {
                return ResourceManager.GetString("btnDelMateriale", resourceCulture);
            }
        }
        
        public static string btnDelPrice {
            get {
                return ResourceManager.GetString("btnDelPrice", resourceCulture);
            }
        }
        
        public static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        public static string CenterDrill {
            get {
                return ResourceManager.GetString("CenterDrill", resourceCulture);
            }
        }
        
        public static string Chamfer {
            get {
                return ResourceManager.GetString("Chamfer", resourceCulture);
            }
        }
        
        public static string ChangeToolTime {
            get {
                return ResourceManager.GetString("ChangeToolTime", resourceCulture);
            }
        }
        
        public static string Charts {
            get {
                return ResourceManager.GetString("Charts", resourceCulture);
            }
        }
        
        public static string Circle {
            get {
                return ResourceManager.GetString("Circle", resourceCulture);
            }
        }
        
        public static string ContourOp {
            get {
                return ResourceManager.GetString("ContourOp", resourceCulture);
            }
        }
        
        public static string CostiAggiuntiviDlg {
            get {
                return ResourceManager.GetString("CostiAggiuntiviDlg", resourceCulture);
            }
        }
        
        public static string Counterbore {
            get {
                return ResourceManager.GetString("Counterbore", resourceCulture);
            }
        }
        
        public static string Counterboring {
            get {
                return ResourceManager.GetString("Counterboring", resourceCulture);
            }
        }
        
        public static string CutDepth {
            get {
                return ResourceManager.GetString("CutDepth", resourceCulture);
            }
        }
        
        public static string CutParameter {
            get {
                return ResourceManager.GetString("CutParameter", resourceCulture);
            }
        }
        
        public static string CutSpeed {
            get {
                return ResourceManager.GetString("CutSpeed", resourceCulture);
            }
        }
        
        public static string DefaultTimeGroup {
            get {
                return ResourceManager.GetString("DefaultTimeGroup", resourceCulture);
            }
        }
        
        public static string DefaultUnit {
            get {
                return ResourceManager.GetString("DefaultUnit", resourceCulture);
            }
        }
        
        public static string DefinedPrice {
            get {
                return ResourceManager.GetString("DefinedPrice", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Detail {
            get {
                return ResourceManager.GetString("Detail", resourceCulture);
            }
        }
        
        public static string DettagliFase {
            get {
                return ResourceManager.GetString("DettagliFase", resourceCulture);
            }
        }
        
        public static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        public static string dlgMachine {
            get {
                return ResourceManager.GetString("dlgMachine", resourceCulture);
            }
        }
        
        public static string dlgMaterial {
            get {
                return ResourceManager.GetString("dlgMaterial", resourceCulture);
            }
        }
        
        public static string DlgPhaseDetail {
            get {
                return ResourceManager.GetString("DlgPhaseDetail", resourceCulture);
            }
        }
        
        public static string dlgSelectionUnit {
            get {
                return ResourceManager.GetString("dlgSelectionUnit", resourceCulture);
            }
        }
        
        public static string dlgTabellaFilettature {
            get {
                return ResourceManager.GetString("dlgTabellaFilettature", resourceCulture);
            }
        }
        
        public static string dlgToolWindow {
            get {
                return ResourceManager.GetString("dlgToolWindow", resourceCulture);
            }
        }
        
        public static string Drill {
            get {
                return ResourceManager.GetString("Drill", resourceCulture);
            }
        }
        
        public static string DrillingOp {
            get {
                return ResourceManager.GetString("DrillingOp", resourceCulture);
            }
        }
        
        public static string DrillingTool {
            get {
                return ResourceManager.GetString("DrillingTool", resourceCulture);
            }
        }
        
        public static string Esterna {
            get {
                return ResourceManager.GetString("Esterna", resourceCulture);
            }
        }
        
        public static string Extern {
            get {
                return ResourceManager.GetString("Extern", resourceCulture);
            }
        }
        
        public static string FaceGroove {
            get {
                return ResourceManager.GetString("FaceGroove", resourceCulture);
            }
        }
        
        public static string FaceMill {
            get {
                return ResourceManager.GetString("FaceMill", resourceCulture);
            }
        }
        
        public static string FaceMilling {
            get {
                return ResourceManager.GetString("FaceMilling", resourceCulture);
            }
        }
        
        public static string FaceTurning {
            get {
                return ResourceManager.GetString("FaceTurning", resourceCulture);
            }
        }
        
        public static string Feed {
            get {
                return ResourceManager.GetString("Feed", resourceCulture);
            }
        }
        
        public static string Fixture {
            get {
                return ResourceManager.GetString("Fixture", resourceCulture);
            }
        }
        
        public static string FlatMill {
            get {
                return ResourceManager.GetString("FlatMill", resourceCulture);
            }
        }
        
        public static string GroovingOp {
            get {
                return ResourceManager.GetString("GroovingOp", resourceCulture);
            }
        }
        
        public static string Hexagon {
            get {
                return ResourceManager.GetString("Hexagon", resourceCulture);
            }
        }
        
        public static string HourlyCost {
            get {
                return ResourceManager.GetString("HourlyCost", resourceCulture);
            }
        }
        
        public static string Inch {
            get {
                return ResourceManager.GetString("Inch", resourceCulture);
            }
        }
        
        public static string InputProfile {
            get {
                return ResourceManager.GetString("InputProfile", resourceCulture);
            }
        }
        
        public static string Intern {
            get {
                return ResourceManager.GetString("Intern", resourceCulture);
            }
        }
        
        public static string Interna {
            get {
                return ResourceManager.GetString("Interna", resourceCulture);
            }
        }
        
        public static string LarghezzaPassata {
            get {
                return ResourceManager.GetString("LarghezzaPassata", resourceCulture);
            }
        }
        
        public static string Lathe2Ax {
            get {
                return ResourceManager.GetString("Lathe2Ax", resourceCulture);
            }
        }
        
        public static string Lathe3Ax {
            get {
                return ResourceManager.GetString("Lathe3Ax", resourceCulture);
            }
        }
        
        public static string LoadingMachine {
            get {
                return ResourceManager.GetString("LoadingMachine", resourceCulture);
            }
        }
        
        public static string LoadingMachineTv {
            get {
                return ResourceManager.GetString("LoadingMachineTv", resourceCulture);
            }
        }
        
        public static string MachineName {
            get {
                return ResourceManager.GetString("MachineName", resourceCulture);
            }
        }
        
        public static string MachinesDialog {
            get {
                return ResourceManager.GetString("MachinesDialog", resourceCulture);
            }
        }
        
        public static string MachineSelected {
            get {
                return ResourceManager.GetString("MachineSelected", resourceCulture);
            }
        }
        
        public static string MachiningTime {
            get {
                return ResourceManager.GetString("MachiningTime", resourceCulture);
            }
        }
        
        public static string Material {
            get {
                return ResourceManager.GetString("Material", resourceCulture);
            }
        }
        
        public static string MaterialDialog {
            get {
                return ResourceManager.GetString("MaterialDialog", resourceCulture);
            }
        }
        
        public static string MaterialGroup {
            get {
                return ResourceManager.GetString("MaterialGroup", resourceCulture);
            }
        }
        
        public static string MaterialSelected {
            get {
                return ResourceManager.GetString("MaterialSelected", resourceCulture);
            }
        }
        
        public static string MaxRev {
            get {
                return ResourceManager.GetString("MaxRev", resourceCulture);
            }
        }
        
        public static string Mill {
            get {
                return ResourceManager.GetString("Mill", resourceCulture);
            }
        }
        
        public static string Millimeter {
            get {
                return ResourceManager.GetString("Millimeter", resourceCulture);
            }
        }
        
        public static string MillingPreference {
            get {
                return ResourceManager.GetString("MillingPreference", resourceCulture);
            }
        }
        
        public static string MillingTool {
            get {
                return ResourceManager.GetString("MillingTool", resourceCulture);
            }
        }
        
        public static string MillThreadOp {
            get {
                return ResourceManager.GetString("MillThreadOp", resourceCulture);
            }
        }
        
        public static string MountingTools {
            get {
                return ResourceManager.GetString("MountingTools", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NewFile {
            get {
                return ResourceManager.GetString("NewFile", resourceCulture);
            }
        }
        
        public static string NewPhase {
            get {
                return ResourceManager.GetString("NewPhase", resourceCulture);
            }
        }
        
        public static string NumberPassate {
            get {
                return ResourceManager.GetString("NumberPassate", resourceCulture);
            }
        }
        
        public static string OpenFile {
            get {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }
        
        public static string OpenSlot {
            get {
                return ResourceManager.GetString("OpenSlot", resourceCulture);
            }
        }
        
        public static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        public static string ParamMaterial {
            get {
                return ResourceManager.GetString("ParamMaterial", resourceCulture);
            }
        }
        
        public static string pesoSpecifico {
            get {
                return ResourceManager.GetString("pesoSpecifico", resourceCulture);
            }
        }
        
        public static string PhaseDescription {
            get {
                return ResourceManager.GetString("PhaseDescription", resourceCulture);
            }
        }
        
        public static string PhaseProperty {
            get {
                return ResourceManager.GetString("PhaseProperty", resourceCulture);
            }
        }
        
        public static string Pipe {
            get {
                return ResourceManager.GetString("Pipe", resourceCulture);
            }
        }
        
        public static string Pitch {
            get {
                return ResourceManager.GetString("Pitch", resourceCulture);
            }
        }
        
        public static string PlungeFeed {
            get {
                return ResourceManager.GetString("PlungeFeed", resourceCulture);
            }
        }
        
        public static string PocketOp {
            get {
                return ResourceManager.GetString("PocketOp", resourceCulture);
            }
        }
        
        public static string preference {
            get {
                return ResourceManager.GetString("preference", resourceCulture);
            }
        }
        
        public static string ProfonditaPassata {
            get {
                return ResourceManager.GetString("ProfonditaPassata", resourceCulture);
            }
        }
        
        public static string Programmation {
            get {
                return ResourceManager.GetString("Programmation", resourceCulture);
            }
        }
        
        public static string ProgrammingOperationTime {
            get {
                return ResourceManager.GetString("ProgrammingOperationTime", resourceCulture);
            }
        }
        
        public static string RapidTime {
            get {
                return ResourceManager.GetString("RapidTime", resourceCulture);
            }
        }
        
        public static string RapidVel {
            get {
                return ResourceManager.GetString("RapidVel", resourceCulture);
            }
        }
        
        public static string Reamer {
            get {
                return ResourceManager.GetString("Reamer", resourceCulture);
            }
        }
        
        public static string Reamering {
            get {
                return ResourceManager.GetString("Reamering", resourceCulture);
            }
        }
        
        public static string Rectangle {
            get {
                return ResourceManager.GetString("Rectangle", resourceCulture);
            }
        }
        
        public static string RevMin {
            get {
                return ResourceManager.GetString("RevMin", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        public static string ScreenBack {
            get {
                return ResourceManager.GetString("ScreenBack", resourceCulture);
            }
        }
        
        public static string ScreenForward {
            get {
                return ResourceManager.GetString("ScreenForward", resourceCulture);
            }
        }
        
        public static string SecureDistance {
            get {
                return ResourceManager.GetString("SecureDistance", resourceCulture);
            }
        }
        
        public static string SecureRapidFeed {
            get {
                return ResourceManager.GetString("SecureRapidFeed", resourceCulture);
            }
        }
        
        public static string SetupFixtureTime {
            get {
                return ResourceManager.GetString("SetupFixtureTime", resourceCulture);
            }
        }
        
        public static string SetupFixtureTv {
            get {
                return ResourceManager.GetString("SetupFixtureTv", resourceCulture);
            }
        }
        
        public static string SetupMachine {
            get {
                return ResourceManager.GetString("SetupMachine", resourceCulture);
            }
        }
        
        public static string SetupToolTime {
            get {
                return ResourceManager.GetString("SetupToolTime", resourceCulture);
            }
        }
        
        public static string SideOp {
            get {
                return ResourceManager.GetString("SideOp", resourceCulture);
            }
        }
        
        public static string SimpleDrilling {
            get {
                return ResourceManager.GetString("SimpleDrilling", resourceCulture);
            }
        }
        
        public static string SlotOp {
            get {
                return ResourceManager.GetString("SlotOp", resourceCulture);
            }
        }
        
        public static string SortOperation {
            get {
                return ResourceManager.GetString("SortOperation", resourceCulture);
            }
        }
        
        public static string Square {
            get {
                return ResourceManager.GetString("Square", resourceCulture);
            }
        }
        
        public static string StockQuantity {
            get {
                return ResourceManager.GetString("StockQuantity", resourceCulture);
            }
        }
        
        public static string Tabelle {
            get {
                return ResourceManager.GetString("Tabelle", resourceCulture);
            }
        }
        
        public static string TableGroup {
            get {
                return ResourceManager.GetString("TableGroup", resourceCulture);
            }
        }
        
        public static string Tap {
            get {
                return ResourceManager.GetString("Tap", resourceCulture);
            }
        }
        
        public static string TapDrill {
            get {
                return ResourceManager.GetString("TapDrill", resourceCulture);
            }
        }
        
        public static string Tapping {
            get {
                return ResourceManager.GetString("Tapping", resourceCulture);
            }
        }
        
        public static string ThreadMill {
            get {
                return ResourceManager.GetString("ThreadMill", resourceCulture);
            }
        }
        
        public static string ThreadTableDialog {
            get {
                return ResourceManager.GetString("ThreadTableDialog", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeCalculationGroup {
            get {
                return ResourceManager.GetString("TimeCalculationGroup", resourceCulture);
            }
        }
        
        public static string ToolChange {
            get {
                return ResourceManager.GetString("ToolChange", resourceCulture);
            }
        }
        
        public static string ToolChangeTv {
            get {
                return ResourceManager.GetString("ToolChangeTv", resourceCulture);
            }
        }
        
        public static string ToolCost {
            get {
                return ResourceManager.GetString("ToolCost", resourceCulture);
            }
        }
        
        public static string toolDetailGroup {
            get {
                return ResourceManager.GetString("toolDetailGroup", resourceCulture);
            }
        }
        
        public static string ToolDialog {
            get {
                return ResourceManager.GetString("ToolDialog", resourceCulture);
            }
        }
        
        public static string ToolLabel {
            get {
                return ResourceManager.GetString("ToolLabel", resourceCulture);
            }
        }
        
        public static string ToolLifeTimeSpan {
            get {
                return ResourceManager.GetString("ToolLifeTimeSpan", resourceCulture);
            }
        }
        
        public static string ToolWear {
            get {
                return ResourceManager.GetString("ToolWear", resourceCulture);
            }
        }
        
        public static string Tornitura {
            get {
                return ResourceManager.GetString("Tornitura", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TurnGroove {
            get {
                return ResourceManager.GetString("TurnGroove", resourceCulture);
            }
        }
        
        public static string TurningOp {
            get {
                return ResourceManager.GetString("TurningOp", resourceCulture);
            }
        }
        
        public static string TurningPreference {
            get {
                return ResourceManager.GetString("TurningPreference", resourceCulture);
            }
        }
        
        public static string TurningTool {
            get {
                return ResourceManager.GetString("TurningTool", resourceCulture);
            }
        }
        
        public static string TurnThread {
            get {
                return ResourceManager.GetString("TurnThread", resourceCulture);
            }
        }
        
        public static string TurnThreadingOp {
            get {
                return ResourceManager.GetString("TurnThreadingOp", resourceCulture);
            }
        }
        
        public static string TurnTool {
            get {
                return ResourceManager.GetString("TurnTool", resourceCulture);
            }
        }
        
        public static string UpdatePreview {
            get {
                return ResourceManager.GetString("UpdatePreview", resourceCulture);
            }
        }
        
        public static string VariousCost {
            get {
                return ResourceManager.GetString("VariousCost", resourceCulture);
            }
        }
        
        public static string Velocity {
            get {
                return ResourceManager.GetString("Velocity", resourceCulture);
            }
        }
        
        public static string VerticalMill {
            get {
                return ResourceManager.GetString("VerticalMill", resourceCulture);
            }
        }
        
        public static string Voce {
            get {
                return ResourceManager.GetString("Voce", resourceCulture);
            }
        }
        
        public static string WorkCycle {
            get {
                return ResourceManager.GetString("WorkCycle", resourceCulture);
            }
        }
        
        public static string WorkParameter {
            get {
                return ResourceManager.GetString("WorkParameter", resourceCulture);
            }
        }
        
        public static string WorkTime {
            get {
                return ResourceManager.GetString("WorkTime", resourceCulture);
            }
        }
    }
}
