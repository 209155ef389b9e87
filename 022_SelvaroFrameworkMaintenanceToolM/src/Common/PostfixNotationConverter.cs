/*
 * Converts an infix arithmetic string into a postfix string, one character at a time, with a
 * stack-based operator flush. Convert and Convert2 both send digits straight to output, push the
 * tv.cwm() token and operators onto a string stack, and pop operators by the ranking from
 * GetPriority. Convert2 adds two modes: it can pass through characters that are not operators, and
 * it rewrites an operator that stands where an operand is expected, using the setAttribute
 * overloads to track that state. Every token tested comes from methods of tv, and every error is a
 * bare System.Exception.
 */
using System.Collections.Generic;
using System.Linq;

using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common {
    /// <summary>
    /// 逆ポーランド記法への計算クラス
    /// </summary> 
    public class PostfixNotationConverter {
        /// <summary>
        /// 通常の数式から逆ポーランド記法にする
        /// </summary>
        /// <param name="str">通常の数式</param>
        /// <returns></returns>
        /// <remarks>
        /// +：足し算　-：引き算　*：掛け算　/：割り算　いずれも2項演算
        /// ()：Parentheses
        /// </remarks>
        /// <exception cref="System.Exception"></exception>
        public static string Convert(string str) {
            // Holds pending tv.cwm() tokens and operators; whatever remains after the loop is
            // emitted top-first, so the most recently pushed operator is written first.
            Stack<string> postfix = new Stack<string>();
            string output = "";

            // Works per character, so a multi-digit number is written as consecutive digits; the
            // tv.cus() token appended before each pushed token is what separates one number from
            // the next in the output.
            for (int i = 0; i < str.Count(); i++) {
                string ch = str[i].ToString();
                if (ch == tv.cwm()) {
                    output += tv.cus();
                    postfix.Push(ch);
                } else if (ch == tv.cwo()) {
                    try {
                        // Pops operators into output until a tv.cwm() token is on top, then
                        // discards that token; if there is none, Peek on the emptied stack throws
                        // and the catch replaces it with a plain Exception.
                        while (postfix.Peek() != tv.cwm()) {
                            output += postfix.Pop();
                        }
                        postfix.Pop();
                    } catch {
                        throw new System.Exception();
                    }
                } else if (ch == tv.cus() || ch == tv.elx() || ch == tv.dcc()) {
                    // Characters equal to tv.cus(), tv.elx() or tv.dcc() are dropped from the
                    // input, so they never reach the output or the stack.
                    continue;
                } else {
                    int num;
                    // TryParse on a single character succeeds only for a digit.
                    if (int.TryParse(ch, out num)) {
                        output += ch;
                    } else {
                        // Any other character that GetPriority ranks 0 is not a known operator, so
                        // the conversion aborts.
                        if (GetPriority(ch) == 0) {
                            throw new System.Exception();
                        }
                        while (postfix.Any()) {
                            // Only operators with strictly higher priority are popped, and an
                            // equal-priority operator stays on the stack. Example: pushing a
                            // priority-1 operator while tv.diu() (priority 3) is on top writes
                            // tv.diu() to output first.
                            if (GetPriority(ch) < GetPriority(postfix.Peek())) {
                                output += postfix.Pop();
                            } else {
                                break;
                            }
                        }
                        output += tv.cus();
                        postfix.Push(ch);
                    }
                }
            }
            foreach (var item in postfix) {
                output += item;
            }
            return output;
        }

        /// <summary>
        /// 通常の数式から逆ポーランド記法にする
        /// </summary>
        /// <param name="str">通常の数式</param>
        /// <param name="isEnableStr">逆ポーランド記法のときに文字を入力できるようにするか(true・・・入力可能)</param>
        /// <param name="isReverse">後から逆ポーランドに変える場合はtrue</param>
        /// <returns></returns>
        /// <remarks>
        /// +：足し算　-：引き算　*：掛け算　/：割り算　いずれも2項演算
        /// ()：Parentheses
        /// </remarks>
        /// <exception cref="System.Exception"></exception>
        public static string Convert2(string str, bool isEnableStr, bool isReverse) {
            Stack<string> postfix = new Stack<string>();
            string output = "";
            // True while the next operator would stand where an operand is expected; it starts
            // true so that an operator at the very start of the string is rewritten.
            bool isNextAttribute = true;
            for (int i = 0; i < str.Count(); i++) {
                string next = str[i].ToString();
                // With isReverse the state is set before the character is handled, by looking
                // ahead to the next significant character; otherwise it is set at the end of the
                // loop from the character just handled.
                if (isReverse) {
                    setAttribute(ref isNextAttribute, str, i);
                }
                if (next == tv.cwm()) {
                    output += tv.cus();
                    postfix.Push(next);
                } else if (next == tv.cwo()) {
                    try {
                        while (postfix.Peek() != tv.cwm()) {
                            output += postfix.Pop();
                        }
                        postfix.Pop();
                    } catch {
                        throw new System.Exception();
                    }
                } else if (next == tv.cus() || next == tv.elx() || next == tv.dcc()) {
                    continue;
                } else {
                    int num;
                    if (int.TryParse(next, out num)) {
                        output += next;
                    } else if (GetPriority(next) == 0) {
                        // With isEnableStr, a character that is neither a digit nor a ranked
                        // operator goes into output unchanged, like a digit.
                        if (isEnableStr) {
                            output += next;
                        } else {
                            throw new System.Exception();
                        }
                    } else {
                        // An operator in operand position is replaced: tv.cui() becomes tv.dfk()
                        // and tv.elw() becomes tv.elu(). Both are ranked 4, above every other
                        // operator. Any other operator in that position throws.
                        if (isNextAttribute) {
                            if (next == tv.cui()) {
                                next = tv.dfk();
                            } else if (next == tv.elw()) {
                                next = tv.elu();
                            } else {
                                throw new System.Exception();
                            }
                        }

                        while (postfix.Any()) {
                            if (GetPriority(next) < GetPriority(postfix.Peek())) {
                                output += postfix.Pop();
                            } else {
                                break;
                            }
                        }
                        output += tv.cus();
                        postfix.Push(next);
                    }
                }

                if (!isReverse) {
                    // Uses next after the substitution above, so a rewritten operator, ranked 4,
                    // still sets the state to true.
                    setAttribute(ref isNextAttribute, next);
                }
            }
            foreach (var item in postfix) {
                output += item;
            }
            return output;
        }

        /// <summary>
        /// 一文字の中間判定に使用する
        /// </summary>
        /// <param name="isAttribute"></param>
        /// <param name="str"></param>
        /// <param name="strCount"></param>
        private static void setAttribute(ref bool isAttribute, string str, int strCount) {
            // Scans forward from the character after strCount, skipping tv.cus(), tv.elx() and
            // tv.dcc(), to find the next significant character.
            string next = null;
            for (int i = strCount + 1; i < str.Count(); i++) {
                string chArray = str[i].ToString();
                if (chArray != tv.cus() && chArray != tv.elx() && chArray != tv.dcc()) {
                    next = chArray;
                    break;
                }
            }
            // When nothing significant follows, the state becomes true, the same as its starting
            // value.
            if (next == null) {
                isAttribute = true;
                return;
            }
            // Passes true so that the results for tv.cwm() and tv.cwo() are inverted from the rule
            // used after a character.
            setAttribute(ref isAttribute, next, true);
        }

        private static void setAttribute(ref bool isAttribute, string str, bool isHaveParenthesis = false) {
            // In after-the-character mode, tv.cwm() gives true, tv.cwo() gives false, an operand
            // gives false and a ranked operator gives true. The look-ahead mode swaps only the two
            // token cases, and skipped characters leave the state unchanged.
            if (str == tv.cwm()) {
                isAttribute = isHaveParenthesis ? false : true;
            } else if (str == tv.cwo()) {
                isAttribute = isHaveParenthesis ? true : false;
            } else if (str == tv.cus() || str == tv.elx() || str == tv.dcc()) {
                //何もしない
            } else {
                if (GetPriority(str) == 0) {
                    isAttribute = false;
                } else {
                    isAttribute = true;
                }
            }
        }

        /// <summary>
        /// A result of 0 marks anything other than the listed operator tokens, digits included, and
        /// callers use it to reject a character or pass it through.
        /// </summary>
        private static int GetPriority(string str) {
            if (str == tv.dfk() || str == tv.elu()) {
                return 4;
            }
            if (str == tv.diu()) {
                return 3;
            }
            if (str == tv.elv()) {
                return 2;
            }
            if (str == tv.elw() || str == tv.cui()) {
                return 1;
            }
            return 0;
        }
    }
}
