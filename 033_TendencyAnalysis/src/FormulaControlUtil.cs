/*
 * Holds lookup tables that link formula functions to their display symbols, their operand layout
 * and an extra flag, and link axes to their labels. Two methods use these tables: one copies
 * formula lists and one turns them into display lines. The constructor fills every table from
 * resource strings, so an instance is usable as soon as it is built. ResistLstBoxFormulaList reads
 * the layout and symbol tables for each formula. It also asks the main form for display patterns
 * of the left operand, so a matching numeric right operand is shown by pattern name.
 * DeepCopyFormulaList rebuilds a list entry by entry, so the copy's Formula objects can be edited
 * without touching the original's.
 */
using static TendencyAnalysis.Controller;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// TEの分析サポートのクラスを提供します。
/// </summary>
namespace TendencyAnalysis
{
  /// <summary>
  /// The tables are public fields and are filled only in the constructor, so the methods rely on a
  /// constructed instance.
  /// </summary>
  public class FormulaControlUtil
  {
    /// <summary>
    /// Maps each function to the symbol shown in formula text. Function.None maps to an empty
    /// string, so a formula with no function renders as a bare bracketed argument list.
    /// </summary>
    public Dictionary<Constants.Function, string> ConvertFuncToCode;
    /// <summary>
    /// The reverse of ConvertFuncToCode, used to turn a symbol back into a function. It has no
    /// entry for Function.None. Because the initializer adds keys one at a time, two symbol
    /// resources with the same text would make the constructor throw ArgumentException.
    /// </summary>
    public Dictionary<string, Constants.Function> ConvertCodeToFunc;
    /// <summary>
    /// Chooses the text layout. CENTER places the symbol between the two operands and is used for
    /// the comparisons and the four arithmetic functions. PREPOSITION places the symbol before a
    /// bracketed argument list and is used for the logic and aggregate functions, OVER, UNDER, INTO
    /// and None.
    /// </summary>
    public Dictionary<Constants.Function, FUNC_POS> ConvertFuncToPos;
    /// <summary>
    /// Holds one flag per function. It is false for NOT, SUM, AVE, MAX, MIN, COUNT and SUMTIME, and
    /// true for every other listed function, including None.
    /// </summary>
    public Dictionary<Constants.Function, bool> ConvertFuncToValue2IsEnable;
    /// <summary>
    /// Maps the two axis types to their labels from the formula-detail resources. Any other
    /// AxisType value has no entry and would throw KeyNotFoundException on lookup.
    /// </summary>
    public Dictionary<Constants.AxisType, string> ConvertAxisToStr;

    /*----------------------------------------------------------------------------*/
    /*! 式一覧のディープコピーを行う処理
    */
    /*----------------------------------------------------------------------------*/
    /// <summary>
    /// 式一覧のディープコピーを行う処理です
    /// </summary>
    public FormulaList DeepCopyFormulaList(FormulaList formulaListOriginal)
    {
      //引数チェック
      if (formulaListOriginal == null || formulaListOriginal.list == null)
      {
        // A null list, or a list whose inner list is null, gives null rather than an empty copy,
        // so the result may be null.
        return null;
      }

      // The copy gets its own FormulaList, List and Formula objects. Adding, removing or replacing
      // entries in the copy therefore leaves the original's entries alone.
      FormulaList formulaListCopy = new FormulaList();
      formulaListCopy.list = new List<Formula>();
      // The label is assigned as it is, so if it is a reference type, both lists share the same
      // instance.
      formulaListCopy.label = formulaListOriginal.label;

      // Copies in order, so index n of the copy matches index n of the original. An empty inner
      // list gives an empty copy that keeps the label.
      for (int num = 0; num < formulaListOriginal.list.Count; num++)
      {
        Formula formulaTemp = new Formula();

        // Only these five fields are carried over. Any other member of Formula keeps whatever new
        // Formula() gives it. Reference-type values among these five are shared, not cloned.
        formulaTemp.data1 = formulaListOriginal.list[num].data1;
        formulaTemp.data2 = formulaListOriginal.list[num].data2;
        formulaTemp.function = formulaListOriginal.list[num].function;
        formulaTemp.immediate_value1 = formulaListOriginal.list[num].immediate_value1;
        formulaTemp.immediate_value2 = formulaListOriginal.list[num].immediate_value2;

        formulaListCopy.list.Add(formulaTemp);
      }

      return formulaListCopy;
    }

    /// <summary>
    /// Builds one display line per formula, in list order. Each line starts with axis_str, the
    /// 1-based formula number and the separator resource, followed by the formula in centre or
    /// prefix form as chosen by ConvertFuncToPos. When the left operand is a data item, the main
    /// form supplies its display patterns, and a numeric right operand equal to a pattern value is
    /// shown by that pattern's name instead of the number. Example: with axis_str "X", the third
    /// formula's line starts with "X3" and then the separator.
    /// </summary>
    public List<String> ResistLstBoxFormulaList(FormulaList formulaList, String axis_str, FormMain formMain)
    {
      // Position of the pattern whose value matches immediate_value2 in the centre form, or -1
      // when none matches.
      int indexOfTempName;
      // The same kind of position, used in the prefix form.
      int indexOfTempPreset;
      string temp;
      // Reused across formulas. It is cleared before each lookup so that patterns from an earlier
      // formula are not mixed into the current one.
      List<Controller.DispPatternName> dispPatternTemp;
      // True only when the current formula's left operand is a data item with at least one display
      // pattern. Only then is dispPatternTemp searched for the right operand.
      bool isExistPatternFlag;
      List<string> formulaListString = new List<string>();

      // A missing list or main form gives an empty list, not null, so the result is never null.
      if (formulaList == null || formulaList.list == null || formMain == null)
      {
        return formulaListString;
      }

      dispPatternTemp = new List<Controller.DispPatternName>();

      for (int num = 0; num < formulaList.list.Count; num++)
      {
        // Must be reset for every formula. When data1 is null, the pattern list is neither cleared
        // nor refilled, so a stale list from an earlier formula must not be read. The branch below
        // looks the function up in ConvertFuncToPos and ConvertFuncToCode, and a function missing
        // from either table throws KeyNotFoundException.
        isExistPatternFlag = false;

        //式名の表示(0)
        temp = axis_str + (num + 1).ToString() + Properties.Resource_FormFormulaDetail.sep;

        //左項(1)
        if (this.ConvertFuncToPos[formulaList.list[num].function] == FUNC_POS.CENTER)
        {
          // A null data1 means the left operand is the number in immediate_value1, shown with its
          // ToString text after the opening resource.
          if (formulaList.list[num].data1 == null)
          {
            temp += (Properties.Resource_FormMath.ArgLeft) + formulaList.list[num].immediate_value1.ToString();
          }
          else
          {

            // Otherwise data1 names a data item. Its name is shown, and its display patterns are
            // fetched so that the right operand can be shown by name.
            temp += (Properties.Resource_FormMath.ArgLeft) + formulaList.list[num].data1;
            dispPatternTemp.Clear();

            // The list is passed by ref and filled by the main form. If it stays empty, the flag
            // stays false and the right operand is printed as a plain number.
            formMain.GetDispPatternInfoList(formulaList.list[num].data1, ref dispPatternTemp);
            if (dispPatternTemp.Count > 0)
            {
              isExistPatternFlag = true;
            }

          }

          //演算子(1.5)
          temp += Properties.Resource_FormMath.ArgOperator + this.ConvertFuncToCode[formulaList.list[num].function];

          //右項(2)
          if (formulaList.list[num].data2 == null)
          {
            // With no data2, the right operand is the number in immediate_value2. If the left item
            // has patterns, that number is replaced by the matching pattern name.
            if (isExistPatternFlag)
            {
              // Each pattern value is converted to decimal before the comparison. FindIndex
              // returns the first match, so if several patterns share a value, the earliest one's
              // name is used. Example: a pattern with value 3 matches an immediate_value2 of 3.
              indexOfTempName = dispPatternTemp.FindIndex(testClass => (decimal)(testClass.value) == formulaList.list[num].immediate_value2);
              if (indexOfTempName >= 0)
              {
                // Matched: the pattern name goes between the operator separator and the closing
                // resource.
                temp += (Properties.Resource_FormMath.ArgOperator + (dispPatternTemp[indexOfTempName].name) + Properties.Resource_FormMath.ArgRight);
              }
              else
              {
                // No pattern has this value, so the line ends with the blank right-operand
                // resource and the number itself is not shown.
                temp += Properties.Resource_FormMath.ArgRightBlank;
              }
            }
            else
            {
              // The left item has no patterns, so the raw number goes between the separator and
              // the closing resource.
              temp += (Properties.Resource_FormMath.ArgOperator + formulaList.list[num].immediate_value2.ToString() + Properties.Resource_FormMath.ArgRight);
            }
          }
          else
          {
            // A non-null data2 names a second data item and is shown as it is. Here an empty
            // string is not treated specially, unlike in the prefix form below.
            temp += (Properties.Resource_FormMath.ArgOperator + formulaList.list[num].data2 + Properties.Resource_FormMath.ArgRight);
          }

        }
        else
        {
          // Prefix form: the function symbol comes first, then the opening resource. For None the
          // symbol is empty, so only the bracketed arguments appear.
          temp += this.ConvertFuncToCode[formulaList.list[num].function] + (Properties.Resource_FormMath.ArgLeft);

          //左項
          if (formulaList.list[num].data1 == null)
          {
            // Unlike the centre form, the left operand follows the opening resource directly, with
            // no separator resource in front.
            temp += (formulaList.list[num].immediate_value1.ToString());
          }
          else
          {
            // The data item's name is shown, and its patterns are fetched the same way as in the
            // centre form.
            temp += (formulaList.list[num].data1);
            dispPatternTemp.Clear();

            // The list was just cleared, so only this formula's patterns can set the flag.
            formMain.GetDispPatternInfoList(formulaList.list[num].data1, ref dispPatternTemp);
            if (dispPatternTemp.Count > 0)
            {
              isExistPatternFlag = true;
            }

          }

          //右項
          if (formulaList.list[num].data2 == null)
          {
            // As in the centre form, a missing data2 means the number in immediate_value2 is the
            // second argument, shown by pattern name when the left item has patterns.
            if (isExistPatternFlag)
            {
              // Same decimal comparison and first-match rule as in the centre form.
              indexOfTempPreset = dispPatternTemp.FindIndex(testClass => (decimal)(testClass.value) == formulaList.list[num].immediate_value2);
              if (indexOfTempPreset >= 0)
              {
                // Matched: the pattern name follows the comma resource, and the closing resource
                // ends the list.
                temp += (Properties.Resource_FormMath.ArgComma + (dispPatternTemp[indexOfTempPreset].name) + Properties.Resource_FormMath.ArgRight);
              }
              else
              {
                // No pattern has this value, so ArgEnd closes the list and the number is not
                // shown.
                temp += Properties.Resource_FormMath.ArgEnd;
              }
            }
            else
            {
              // The left item has no patterns, so the number follows the comma resource.
              temp += (Properties.Resource_FormMath.ArgComma + formulaList.list[num].immediate_value2.ToString() + Properties.Resource_FormMath.ArgRight);
            }

          }
          else if (formulaList.list[num].data2 == "")
          {
            // An empty data2 means a single-argument call, so only the closing resource is added.
            // For example, SUM with data1 "A" and an empty data2 gives the Sum symbol, ArgLeft,
            // "A", then ArgRight.
            temp += Properties.Resource_FormMath.ArgRight;
          }
          else
          {
            // Otherwise data2 names a second data item and is shown after the comma resource.
            temp += (Properties.Resource_FormMath.ArgComma + formulaList.list[num].data2 + Properties.Resource_FormMath.ArgRight);
          }
        }

        // One string is added per formula, so index n of the result describes formula n of the
        // list.
        formulaListString.Add(temp);
      }

      return formulaListString;
    }


    //初期化
    public FormulaControlUtil()
    {
      /*----------------------------------------------------------------------------*/
      //変数初期化

      this.ConvertFuncToCode = new Dictionary<Constants.Function, string>()
                                          {
                                            {
                                              Constants.Function.LT,
                                              Properties.Resource_FormMath.Less
                                            },
                                            {
                                              Constants.Function.GT,
                                              Properties.Resource_FormMath.Greater
                                            },
                                            {
                                              Constants.Function.LE,
                                              Properties.Resource_FormMath.LessEqual
                                            },
                                            {
                                              Constants.Function.GE,
                                              Properties.Resource_FormMath.GreaterEqual
                                            },
                                            {
                                              Constants.Function.EQ,
                                              Properties.Resource_FormMath.Equal
                                            },
                                            {
                                              Constants.Function.NEQ,
                                              Properties.Resource_FormMath.NotEqual
                                            },
                                            {
                                              Constants.Function.ADD,
                                              Properties.Resource_FormMath.Plus
                                            },
                                            {
                                              Constants.Function.SUB,
                                              Properties.Resource_FormMath.Minus
                                            },
                                            {
                                              Constants.Function.MUL,
                                              Properties.Resource_FormMath.Mul
                                            },
                                            {
                                              Constants.Function.DIV,
                                              Properties.Resource_FormMath.Div
                                            },
                                            {
                                              Constants.Function.AND,
                                              Properties.Resource_FormMath.And
                                            },
                                            {
                                              Constants.Function.OR,
                                              Properties.Resource_FormMath.Or
                                            },
                                            {
                                              Constants.Function.NOT,
                                              Properties.Resource_FormMath.Not
                                            },
                                            {
                                              Constants.Function.SUM,
                                              Properties.Resource_FormMath.Sum
                                            },
                                            {
                                              Constants.Function.AVE,
                                              Properties.Resource_FormMath.Ave
                                            },
                                            {
                                              Constants.Function.MAX,
                                              Properties.Resource_FormMath.Max
                                            },
                                            {
                                              Constants.Function.MIN,
                                              Properties.Resource_FormMath.Min
                                            },
                                            {
                                              Constants.Function.COUNT,
                                              Properties.Resource_FormMath.Count
                                            },
                                            {
                                              Constants.Function.SUMTIME,
                                              Properties.Resource_FormMath.Sumtime
                                            },
                                            {
                                              Constants.Function.OVER,
                                              Properties.Resource_FormMath.Over
                                            },
                                            {
                                              Constants.Function.UNDER,
                                              Properties.Resource_FormMath.Under
                                            },

                                            {
                                              Constants.Function.INTO,
                                              Properties.Resource_FormMath.Into
                                            },
                                            {
                                              Constants.Function.None,
                                              ""
                                            }
                                          };

      // Holds 22 entries: every function except None, keyed by the same resources that
      // ConvertFuncToCode uses as values. Looking up any text other than these symbols throws
      // KeyNotFoundException.
      this.ConvertCodeToFunc = new Dictionary<String, Constants.Function>()
                                          {
                                            {
                                              Properties.Resource_FormMath.Less,
                                              Constants.Function.LT
                                            },
                                            {
                                              Properties.Resource_FormMath.Greater,
                                              Constants.Function.GT
                                            },
                                            {
                                              Properties.Resource_FormMath.LessEqual,
                                              Constants.Function.LE
                                            },
                                            {
                                              Properties.Resource_FormMath.GreaterEqual,
                                              Constants.Function.GE
                                            },
                                            {
                                              Properties.Resource_FormMath.Equal,
                                              Constants.Function.EQ
                                            },
                                            {
                                              Properties.Resource_FormMath.NotEqual,
                                              Constants.Function.NEQ
                                            },
                                            {
                                              Properties.Resource_FormMath.Plus,
                                              Constants.Function.ADD
                                            },
                                            {
                                              Properties.Resource_FormMath.Minus,
                                              Constants.Function.SUB
                                            },
                                            {
                                              Properties.Resource_FormMath.Mul,
                                              Constants.Function.MUL
                                            },
                                            {
                                              Properties.Resource_FormMath.Div,
                                              Constants.Function.DIV
                                            },
                                            {
                                              Properties.Resource_FormMath.And,
                                              Constants.Function.AND
                                            },
                                            {
                                              Properties.Resource_FormMath.Or,
                                              Constants.Function.OR
                                            },
                                            {
                                              Properties.Resource_FormMath.Not,
                                              Constants.Function.NOT
                                            },
                                            {
                                              Properties.Resource_FormMath.Sum,
                                              Constants.Function.SUM
                                            },
                                            {
                                              Properties.Resource_FormMath.Ave,
                                              Constants.Function.AVE
                                            },
                                            {
                                              Properties.Resource_FormMath.Max,
                                              Constants.Function.MAX
                                            },
                                            {
                                              Properties.Resource_FormMath.Min,
                                              Constants.Function.MIN
                                            },
                                            {
                                              Properties.Resource_FormMath.Count,
                                              Constants.Function.COUNT
                                            },
                                            {
                                              Properties.Resource_FormMath.Sumtime,
                                              Constants.Function.SUMTIME
                                            },
                                            {
                                              Properties.Resource_FormMath.Over,
                                              Constants.Function.OVER
                                            },
                                            {
                                              Properties.Resource_FormMath.Under,
                                              Constants.Function.UNDER
                                            },
                                            {
                                              Properties.Resource_FormMath.Into,
                                              Constants.Function.INTO
                                            }
                                          };

      // Has the same 23 function keys as ConvertFuncToCode, None included. ResistLstBoxFormulaList
      // therefore finds a layout for every function that has a symbol, and the reverse is also
      // true.
      this.ConvertFuncToPos = new Dictionary<Constants.Function, FUNC_POS>()
                                          {
                                            {
                                              Constants.Function.LT,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.GT,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.LE,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.GE,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.EQ,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.NEQ,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.ADD,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.SUB,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.MUL,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.DIV,
                                              FUNC_POS.CENTER
                                            },
                                            {
                                              Constants.Function.AND,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.OR,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.NOT,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.SUM,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.AVE,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.MAX,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.MIN,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.COUNT,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.SUMTIME,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.OVER,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.UNDER,
                                              FUNC_POS.PREPOSITION
                                            },

                                            {
                                              Constants.Function.INTO,
                                              FUNC_POS.PREPOSITION
                                            },
                                            {
                                              Constants.Function.None,
                                              FUNC_POS.PREPOSITION
                                            }
                                          };

      // Also covers the same 23 functions, so a lookup succeeds for any function that has a
      // symbol. Seven of them map to false and the other sixteen map to true.
      this.ConvertFuncToValue2IsEnable = new Dictionary<Constants.Function, bool>()
                                          {
                                            {
                                              Constants.Function.LT,
                                              true
                                            },
                                            {
                                              Constants.Function.GT,
                                              true
                                            },
                                            {
                                              Constants.Function.LE,
                                              true
                                            },
                                            {
                                              Constants.Function.GE,
                                              true
                                            },
                                            {
                                              Constants.Function.EQ,
                                              true
                                            },
                                            {
                                              Constants.Function.NEQ,
                                              true
                                            },
                                            {
                                              Constants.Function.ADD,
                                              true
                                            },
                                            {
                                              Constants.Function.SUB,
                                              true
                                            },
                                            {
                                              Constants.Function.MUL,
                                              true
                                            },
                                            {
                                              Constants.Function.DIV,
                                              true
                                            },
                                            {
                                              Constants.Function.AND,
                                              true
                                            },
                                            {
                                              Constants.Function.OR,
                                              true
                                            },
                                            {
                                              Constants.Function.NOT,
                                              false
                                            },
                                            {
                                              Constants.Function.SUM,
                                              false
                                            },
                                            {
                                              Constants.Function.AVE,
                                              false
                                            },
                                            {
                                              Constants.Function.MAX,
                                              false
                                            },
                                            {
                                              Constants.Function.MIN,
                                              false
                                            },
                                            {
                                              Constants.Function.COUNT,
                                              false
                                            },
                                            {
                                              Constants.Function.SUMTIME,
                                              false
                                            },
                                            {
                                              Constants.Function.OVER,
                                              true
                                            },
                                            {
                                              Constants.Function.UNDER,
                                              true
                                            },

                                            {
                                              Constants.Function.INTO,
                                              true
                                            },
                                            {
                                              Constants.Function.None,
                                              true
                                            }
                                          };

      // Lists only AxisX and AxisY. The labels come from the formula-detail resources, not from
      // the FormMath resources used for the symbols.
      this.ConvertAxisToStr = new Dictionary<Constants.AxisType, string>()
                                          {
                                            {
                                              Constants.AxisType.AxisX,
                                              Properties.Resource_FormFormulaDetail.Axis_X
                                            },
                                            {
                                              Constants.AxisType.AxisY,
                                              Properties.Resource_FormFormulaDetail.Axis_Y
                                            }
                                          };
    }
  }
}
