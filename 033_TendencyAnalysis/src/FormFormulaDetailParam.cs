/*
 * Carries the inputs that a formula-detail screen works with. The constructor stores the main form
 * and formula list, and starts both string lists empty rather than null. It leaves the label and
 * axis at their defaults.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.Xml.Serialization;
using static TendencyAnalysis.Controller;

namespace TendencyAnalysis
{
  public class FormFormulaDetailParam
  {
    public FormulaList formulaList;
    public string labelName;
    public Constants.AxisType axis;
    public List<string> maintenanceDataList;
    public List<string> userPresetNameList;
    public FormMain formMain;

    public FormFormulaDetailParam(FormMain form, FormulaList formulaListP)
    {
      formulaList = formulaListP;
      maintenanceDataList = new List<string>();
      userPresetNameList = new List<string>();
      formMain = form;
    }

  }
}
