/*
 * Builds the HTML pages that show one question (a CourseSubjectEntity) with its answer controls,
 * inline JavaScript and answer feedback, and scores a submitted answer. Display settings live in
 * static fields that LoadSubjectSettings fills from CusSettingHelper, so they are shared by every
 * page built afterwards and should be loaded before building. BuildSubjectHtml and
 * BuildSubjectHtml_SplitAnswerMode write the page frame and hand the controls to BuildAnswerItems
 * or BuildAnswerItems_SplitAnswerMode, which both end in BuildAnswerHtml for the verdict, correct
 * answer, explanation and notes. The generated script reports answers through
 * myInterfaceName.doAnswer. GetDoAnswerHtml returns a javascript: URL whose showanswer call
 * replaces the spananswer div, and CheckAnswerIsCorrect sets the MyScore that BuildAnswerHtml
 * reads to pick its verdict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Net;
using TALVITOR.DAL;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.BLLClient
{
    /// <summary>
    /// All members are static, so every caller shares one set of display settings; changing a
    /// property affects every page built afterwards in the same process.
    /// </summary>
    public class CourseSubjectUtil
    {
        #region 构建题目HTML

        /// <summary>
        /// Defaults used until LoadSubjectSettings runs: _backColor goes into the body bgcolor,
        /// _fontSize into the body style and _foreColor into every text div and answer container.
        /// </summary>
        protected static string _foreColor = "#000000";
        protected static string _backColor = "#FFFFFF";
        protected static string _fontSize = "14px";
        /// <summary>
        /// Integer modes read from settings: _subjectshowmode 0 selects the light palette and red
        /// highlights, any other value the dark palette and #9b93ff highlights; _showfunmode picks
        /// the redo button width; _showmynote above 0 turns on note loading in BuildAnswerHtml.
        /// </summary>
        protected static int _subjectshowmode = 0;
        protected static int _fontsizeindex = 0;
        protected static int _btnwidth = 100;
        protected static int _subjectshowlight = 0;
        protected static int _showfunmode = 0;
        protected static int _showmynote = 0;

        /// <summary>
        /// _buildcss adds CSS class names (button green, css-radiobox, css-checkbox, css-label,
        /// css-labelchk) to the generated controls; _showbackgroundimage adds the bg_subject.png
        /// asset as the body background.
        /// </summary>
        protected static bool _buildcss = false;
        protected static bool _showbackgroundimage = false;

       

        /// <summary>
        /// Points per chosen letter that CheckAnswerIsCorrect awards to a MultiSelect answer
        /// picking only correct letters but not all of them; 0.5 unless reassigned.
        /// </summary>
        protected static decimal _MultiGuessDeductPoints = (decimal)0.5;
        /// <summary>
        /// 可扣分值
        /// </summary>
        public static decimal MultiGuessDeductPoints
        {
            get { return CourseSubjectUtil._MultiGuessDeductPoints; }
            set { CourseSubjectUtil._MultiGuessDeductPoints = value; }
        }
        /// <summary>
        /// 当前是否按样式构建
        /// </summary>
        public static bool isbuildcss
        {
            get { return CourseSubjectUtil._buildcss; }
            set { CourseSubjectUtil._buildcss = value; }
        }
        /// <summary>
        /// 当前是否按样式构建
        /// </summary>
        public static bool isshowbackgroundimage
        {
            get { return CourseSubjectUtil._showbackgroundimage; }
            set { CourseSubjectUtil._showbackgroundimage = value; }
        }
        /// <summary>
        /// 前景颜色
        /// </summary>
        public static string ForeColor
        {
            get { return CourseSubjectUtil._foreColor; }
            set { CourseSubjectUtil._foreColor = value; }
        }
        /// <summary>
        /// 背景颜色
        /// </summary>
        public static string BackColor
        {
            get { return CourseSubjectUtil._backColor; }
            set { CourseSubjectUtil._backColor = value; }
        }
        /// <summary>
        /// 字体大小
        /// </summary>
        public static string FontSize
        {
            get { return CourseSubjectUtil._fontSize; }
            set { CourseSubjectUtil._fontSize = value; }
        }
        /// <summary>
        /// 标题显示模式
        /// </summary>
        public static int Subjectshowmode
        {
            get { return CourseSubjectUtil._subjectshowmode; }
            set { CourseSubjectUtil._subjectshowmode = value; }
        }
        /// <summary>
        /// 屏幕亮度模式
        /// </summary>
        public static int Subjectshowlight
        {
            get { return CourseSubjectUtil._subjectshowlight; }
            set { CourseSubjectUtil._subjectshowlight = value; }
        }
        /// <summary>
        /// 功能显示模式
        /// </summary>
        public static int ShowFunMode
        {
            get { return CourseSubjectUtil._showfunmode; }
            set { CourseSubjectUtil._showfunmode = value; }
        }
        /// <summary>
        /// 是否显示考题笔记
        /// </summary>
        public static int ShowmynoteFlag
        {
            get { return CourseSubjectUtil._showmynote; }
            set { CourseSubjectUtil._showmynote = value; }
        }
        /// <summary>
        /// 当前是否为测试
        /// </summary>
        public static bool isTest(SubjectShowTime showtime)
        {
            // True for exactly the four listed values; the value sets tested by isTest, isExam and
            // isView share no member.
            return showtime == SubjectShowTime.Test ||
                showtime == SubjectShowTime.TestInCollect ||
                showtime == SubjectShowTime.TestInError ||
                showtime == SubjectShowTime.TestInWriteNote;
        }
        /// <summary>
        /// 当前是否为考试
        /// </summary>
        public static bool isExam(SubjectShowTime showtime)
        {
            // RedoError counts as an exam here, but BuildAnswerHtml hides feedback only for Exam
            // itself, so RedoError pages still show the correct answer.
            return showtime == SubjectShowTime.Exam || showtime == SubjectShowTime.RedoError;
        }
        /// <summary>
        /// 当前是否为浏览
        /// </summary>
        public static bool isView(SubjectShowTime showtime)
        {
            // BuildSubjectHtml_SplitAnswerMode uses this to choose between parsed option labels
            // and plain question text.
            return showtime == SubjectShowTime.View;
        }
        /// <summary>
        /// 加载设置
        /// </summary>
        public static void LoadSubjectSettings()
        {
            // Reads three stored settings and derives font size, button width and the colour
            // palette from them; the results go into the shared static fields, so pages built
            // before this call use the defaults.
            CusSettingHelper msghelper = new CusSettingHelper();
           
            // The keys ishowmode, iscreenlight and ifontsize feed the show mode, the light mode
            // and the font size index respectively.
            CourseSubjectUtil._subjectshowmode =TALVITOR.Utility.TypeConvert.ToInt(msghelper.GetValue("ishowmode"));
            CourseSubjectUtil._subjectshowlight = TALVITOR.Utility.TypeConvert.ToInt(msghelper.GetValue("iscreenlight"));
            CourseSubjectUtil._fontsizeindex = TALVITOR.Utility.TypeConvert.ToInt(msghelper.GetValue("ifontsize"), 2);



            // Indexes 1 to 5 map to font sizes 12px to 32px and button widths 100 to 180; for
            // example index 3 gives 22px and 120. Any other index matches no branch and leaves the
            // previous _fontSize and _btnwidth in place, so an index of 0 keeps the 14px default.
            if (CourseSubjectUtil._fontsizeindex == 1)
            {
                CourseSubjectUtil._fontSize = "12px";
                CourseSubjectUtil._btnwidth = 100;
            }
            else if (CourseSubjectUtil._fontsizeindex == 2)
            {
                CourseSubjectUtil._fontSize = "16px";
                CourseSubjectUtil._btnwidth = 100;
            }
            else if (CourseSubjectUtil._fontsizeindex == 3)
            {
                CourseSubjectUtil._fontSize = "22px";
                CourseSubjectUtil._btnwidth = 120;
            }
            else if (CourseSubjectUtil._fontsizeindex == 4)
            {
                CourseSubjectUtil._fontSize = "26px";
                CourseSubjectUtil._btnwidth = 150;
            }
            else if (CourseSubjectUtil._fontsizeindex == 5)
            {
                CourseSubjectUtil._fontSize = "32px";
                CourseSubjectUtil._btnwidth = 180;
            }
            // Mode 0 gives black text on white; every other mode switches to grey text on a dark
            // background, matching the highlight colour choice made elsewhere on _subjectshowmode.
            if (CourseSubjectUtil._subjectshowmode == 0)
            {
                CourseSubjectUtil._foreColor = "#000000";
                CourseSubjectUtil._backColor = "#FFFFFF";
            }
            else
            {
                CourseSubjectUtil._foreColor = "#5d6266";
                CourseSubjectUtil._backColor = "#1f282f";
            }
        }
        /// <summary>
        /// 构建题目HTML
        /// </summary>
        /// <param name="dritem">题目</param>
        /// <param name="showtime">显示模式</param>
        /// <param name="subjectType">类型</param>
        /// <returns></returns>
        public static void BuildSubjectHtml(StringBuilder sbhtml, CourseSubjectEntity dritem, int curLocation, SubjectShowTime showtime, SubjectType subjectType, string subjectTypeTitle, bool showAnswer)
        {
            // Writes a complete html/body document into sbhtml: header line, title, question, then
            // the answer area from BuildAnswerItems. curLocation is zero-based, so location 0 is
            // shown as question 1. The score is formatted with up to three decimals and no
            // trailing zeros, e.g. 2.50 becomes 2.5 and 3 stays 3.
            decimal dsocre = dritem.SubjectScore;
            String scorestr = dsocre.ToString("0.###");
            int displayItemNumber = curLocation + 1;
            //构建页面
            sbhtml.AppendLine("<html>\r\n");

            // The background path is an Android WebView asset URL; the size style from _fontSize
            // is written in both branches.
            if (_showbackgroundimage)
            {
                sbhtml.AppendLine("<body bgcolor=\"" + _backColor + "\" background=\"file:///android_asset/bg_subject.png\" style=\"font-size:" + _fontSize + ";background-position: center center;\">\r\n");
            }
            else
            {
                sbhtml.AppendLine("<body bgcolor=\"" + _backColor + "\" style=\"font-size:" + _fontSize + "\">\r\n");
            }


            // Every text block opens with this div so it takes the current foreground colour; each
            // use is closed by a separate </div>.
            string divHtmlString = BuildPStringOfHtml();

            // Header line: the number is highlighted in red on the light palette and #9b93ff on
            // the dark one, followed by the caller-supplied type title and the score.
            sbhtml.AppendLine(divHtmlString + "第 <FONT color=" + (_subjectshowmode == 0 ? "red" : "#9b93ff") + ">" + displayItemNumber.ToString() + "</FONT> 题：" + subjectTypeTitle + "(本题" + scorestr + "分)</div>\r\n");

            sbhtml.AppendLine("<hr>");

            String title = dritem.Title;
            String question = dritem.Question;


            // Title and question are optional and an empty one is skipped entirely; both must be
            // non-null since Length is read directly. Only \n is turned into <br/>.
            if (title.Length > 0)
            {
                sbhtml.AppendLine(divHtmlString);
                sbhtml.AppendLine(title.Replace("\n", "<br/>"));
                sbhtml.AppendLine("</div>");
                sbhtml.AppendLine("\r\n");
            }
            if (question.Length > 0)
            {
                sbhtml.AppendLine("<br/>");
                sbhtml.AppendLine(divHtmlString);
                sbhtml.AppendLine(question.Replace("\n", "<br/>"));
                sbhtml.AppendLine("</div>");
                sbhtml.AppendLine("\r\n");

            }

            sbhtml.AppendLine("<br/>");
            sbhtml.AppendLine("\r\n");



            // In TestInError mode the stored answer is cleared on the caller's entity itself,
            // before BuildAnswerItems reads it, so the question is shown unanswered with inputs
            // enabled and the answer panel empty unless showAnswer is set.
            if (showtime == SubjectShowTime.TestInError)
            {
                dritem.MyAnswer = "";
            }


            // The answer area goes after the question and before </body>; BuildAnswerItems writes
            // the script, controls and answer panel there.
            BuildAnswerItems(sbhtml, dritem, showtime, subjectType, showAnswer);

            sbhtml.AppendLine("</body>\r\n");
            sbhtml.AppendLine("</html>");

        }

        /// <summary>
        /// P的html
        /// </summary>
        /// <returns></returns>
        public static string BuildPStringOfHtml()
        {
            // Returns only the opening tag; callers append content and their own </div>.
            // _foreColor is read at call time, so it reflects the last LoadSubjectSettings or
            // ForeColor assignment.
            return "<div style=\"color:" + _foreColor + "\">";
        }
        /// <summary>
        /// 构建题目答案部分的HTML
        /// </summary>
        /// <param name="dritem"></param>
        /// <param name="showtime"></param>
        /// <returns></returns>
        public static void BuildAnswerItems(StringBuilder sbhtml, CourseSubjectEntity dritem, SubjectShowTime showtime, SubjectType subjectType, bool showAnswer)
        {

            // Emits the answer script, controls and answer panel. AnswerCount 0 means no options
            // were stored: a true/false question still needs its two radios, and every other type
            // falls back to a count of 1, so the script addresses just answeritem_0.
            int answercount = dritem.AnswerCount;

            if (answercount == 0)
            {
                if (subjectType == SubjectType.Check)
                {
                    answercount = 2;
                }
                else
                {
                    answercount = 1;
                }
            }


            //显示选项
            String myanswer = dritem.MyAnswer; //我的答案
            // MyAnswer must be non-null. A non-empty answer marks the question as answered, which
            // pre-checks matching inputs, hides the submit button and fills the answer panel.
            bool hadAnswered = (myanswer.Length > 0); //显示 滑动答题

            // View mode emits no script and no inputs at all, only the answer panel below.
            if (showtime != SubjectShowTime.View)
            {
                sbhtml.AppendLine(" <script type=\"text/javascript\">\r\n");

                // doanswer(itemvalue) is the single entry point for every control: an empty or
                // null value means the answer is being cleared, anything else means it is being
                // submitted.
                sbhtml.AppendLine("function doanswer(itemvalue)\r\n");
                sbhtml.AppendLine(" { \r\n");
                sbhtml.AppendLine("var hadanswer = true;\r\nif(itemvalue=='' || itemvalue==null) hadanswer=false;\r\n");
                // For checkbox questions the submit button passes the sentinel '1', which is
                // replaced by the concatenated values of all ticked boxes in option order, e.g.
                // ticking A and C sends AC; if none is ticked the user is alerted and nothing is
                // sent.
                if (subjectType == SubjectType.MultiGuess || subjectType == SubjectType.MultiSelect)
                {
                    sbhtml.AppendLine("if(itemvalue=='1'){\r\n");
                    sbhtml.AppendLine("itemvalue='';");
                    sbhtml.AppendLine("for(var i=0;i<" + answercount.ToString() + ";i++){\r\n");
                    sbhtml.AppendLine("var chkitem=document.getElementById(\"answeritem_\" + i);\r\n");
                    sbhtml.AppendLine("if(chkitem.checked) itemvalue+=chkitem.value;\r\n");
                    sbhtml.AppendLine("}\r\n");
                    sbhtml.AppendLine("if(itemvalue==''){alert('请选择答案');return;}");
                    sbhtml.AppendLine("}\r\n");
                }

                // true   js方法名
                sbhtml.AppendLine("  myInterfaceName.doAnswer(itemvalue);\r\n");

                // After the host call, the ids answeritem_0 up to answercount-1 are disabled once
                // answered, matching the ids given to the radios and checkboxes below.
                for (int i = 0; i < answercount; i++)
                {
                    sbhtml.AppendLine(" document.getElementById(\"answeritem_" + i.ToString() + "\").disabled=hadanswer; \r\n");

                    // Text inputs have no checked state, so the untick step is skipped for Text
                    // and SingleText; Memo is excluded by the inner test, since it also renders as
                    // a textarea.
                    switch (subjectType)
                    {
                        case SubjectType.Text:
                        case SubjectType.SingleText:
                            break;
                        default:
                            if (subjectType != SubjectType.Memo)
                            {
                                sbhtml.AppendLine("if(hadanswer==false){ document.getElementById(\"answeritem_" + i.ToString() + "\").checked=false;} \r\n");
                            }
                            break;
                    }

                }

                // Only checkbox questions toggle btnsumitanswer from script: hidden after a
                // submit, shown again after clearing. The text confirm button is hidden only by
                // the initial style derived from hadAnswered.
                if (subjectType == SubjectType.MultiGuess || subjectType == SubjectType.MultiSelect)
                {
                    sbhtml.AppendLine("if(hadanswer==true) {document.getElementById(\"btnsumitanswer\").style.display=\"none\";} \r\n");
                    sbhtml.AppendLine(" else {document.getElementById(\"btnsumitanswer\").style.display=\"block\"; }\r\n");
                }
                // clearanswer reuses doanswer with an empty value, so redo goes through the same
                // host call with an empty answer and re-enables the controls.
                sbhtml.AppendLine("}\r\n");
                sbhtml.AppendLine("function clearanswer()\r\n");
                sbhtml.AppendLine(" { doanswer(\"\");  }\r\n");
                // showanswer replaces the content of the spananswer div; the URL built by
                // GetDoAnswerHtml calls it with a freshly rendered answer panel.
                sbhtml.AppendLine("function showanswer(url)\r\n");
                sbhtml.AppendLine(" { document.getElementById(\"spananswer\").innerHTML= url;  }\r\n");
                sbhtml.AppendLine(" </script>\r\n");

                sbhtml.AppendLine("<div style=\"border:solid 1px #d9dbdc;padding:3px;color:" + _foreColor + "\" id=\"spanansweritem\">");

                int chb1;
                // Text, SingleText and Memo get a free-text field plus a confirm button that
                // submits its current value; every other type gets radios or checkboxes.
                switch (subjectType)
                {
                    case SubjectType.Text: //简答题
                    case SubjectType.SingleText:
                    case SubjectType.Memo: //单项填空
                        sbhtml.AppendLine("\r\n<b>请输入答案:</b>");
                        sbhtml.AppendLine("<br/>");
                        sbhtml.AppendLine("<div>\r\n");
                        // SingleText uses a one-line input, the other two a three-row textarea;
                        // the saved answer is HTML-encoded before it is written.
                        if (subjectType == SubjectType.SingleText)
                        {

                            sbhtml.AppendLine("<input type=\"text\" name=\"txt\" id=\"answeritem_0\" onchange=\"doanswer(this.value)\">" + WebUtility.HtmlEncode(myanswer) + "</input>\r\n");
                        }
                        else
                        {

                            sbhtml.AppendLine("<textarea rows=\"3\" cols=\"30\" name=\"txt\" id=\"answeritem_0\" onchange=\"doanswer(this.value)\">" + WebUtility.HtmlEncode(myanswer) + "</textarea>\r\n");
                        }
                        // The confirm button starts hidden when an answer already exists; onchange
                        // on the field also calls doanswer, so leaving a changed field submits as
                        // well.
                        sbhtml.AppendLine("<br/><button type=\"button\"" + (_buildcss ? " class=\"button green\"" : "") + " style=\"width:60%" + (hadAnswered ? ";display:none" : "") + "\" id=\"btnsumitanswer\"  onclick=\"doanswer(document.getElementById('answeritem_0').value)\" >确认</button>\r\n");//样式写在css文件中
                        sbhtml.AppendLine("</div>\r\n");
                        break;

                    default:
                        sbhtml.AppendLine("\r\n<b>请选择答案:</b>");
                        sbhtml.AppendLine("<br/>");
                        sbhtml.AppendLine("<div>\r\n");

                        // True/false questions use two radios whose values are the characters 对
                        // and 错 themselves, so the pre-check compares MyAnswer against those
                        // characters exactly.
                        if (subjectType == SubjectType.Check)
                        {
                            sbhtml.AppendLine("<input type=\"radio\" name=\"radioCheck\"" + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_0\" value=\"对\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals("对") ? " checked" : "") + ">" +
                                (_buildcss ? "<label for=\"answeritem_0\" class=\"css-label\">对</label>" : "对") +
                                "</input>\r\n");
                            sbhtml.AppendLine("&nbsp;&nbsp;");
                            sbhtml.AppendLine("<input type=\"radio\" name=\"radioCheck\"" + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_1\" value=\"错\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals("错") ? " checked" : "") + ">" +
                                (_buildcss ? "<label for=\"answeritem_1\" class=\"css-label\">错</label>" : "错") +
                                "</input>\r\n");
                        }
                        else
                        {

                            // Options are lettered from A (code 65) upward, one per answercount,
                            // e.g. a count of 4 yields A, B, C, D; the letter is both the input
                            // value and, in this layout, the visible label.
                            chb1 = 65;//A的字母
                            for (int ti = 0; ti < answercount; ti++)
                            {
                                string answervalue = ((char)(chb1 + ti)).ToString();
                                if (ti > 0)
                                {
                                    sbhtml.AppendLine("&nbsp;&nbsp;");
                                }
                                // Single choice uses one radio group and submits on click; the
                                // other types use checkboxes that submit only via the confirm
                                // button. A checkbox is pre-ticked when its letter occurs anywhere
                                // in the saved answer, so AC ticks A and C.
                                if (subjectType == SubjectType.Single)
                                {
                                    sbhtml.AppendLine("<input type=\"radio\" name=\"radioSingle\"" + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_" + ti.ToString() + "\" value=\"" + answervalue + "\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals(answervalue) ? " checked" : "") + ">" +
                                        (_buildcss ? "<label for=\"answeritem_" + ti.ToString() + "\"" + (_buildcss ? " class=\"css-label\"" : "") + ">" + answervalue + "</label>" : answervalue) +
                                        "</input>\r\n");
                                }
                                else
                                {
                                    sbhtml.AppendLine("<input type=\"checkbox\" name=\"checkboxSelect\"" + (_buildcss ? " class=\"css-checkbox\"" : "") + " id=\"answeritem_" + ti.ToString() + "\" value=\"" + answervalue + "\"" +
                                        (myanswer.IndexOf(answervalue) != -1 ? " checked" : ""
                                        )
                                        + " >" +
                                        (_buildcss ? "<label for=\"answeritem_" + ti.ToString() + "\"" + (_buildcss ? "  class=\"css-labelchk\"" : "") + ">" + answervalue + "</label>" : answervalue) +
                                        "</input>\r\n");
                                }

                            }
                            // Only checkbox questions get a confirm button, since a radio click
                            // already submits.
                            if (subjectType != SubjectType.Single)
                            {
                                sbhtml.AppendLine("<br/><br/><button type=\"button\"" + (_buildcss ? " class=\"button green\"" : "") + " style=\"width:60%" + (hadAnswered ? ";display:none" : "") + "\" id=\"btnsumitanswer\"  onclick=\"doanswer('1')\" >确认</button>\r\n");//样式写在css文件中
                            }
                        }
                        sbhtml.AppendLine("</div>\r\n");
                        break;



                }
                sbhtml.AppendLine("</div> ");
            }
            //用户答案

            sbhtml.AppendLine("<div style=\"color:" + _foreColor + "\" id=\"spananswer\">");

            // The answer panel is filled up front when an answer exists, when showAnswer asks for
            // it, or in View mode; otherwise it stays an empty spananswer div for showanswer to
            // fill later.
            if (hadAnswered || showAnswer || showtime == SubjectShowTime.View)
            {
                BuildAnswerHtml(sbhtml, dritem, myanswer, showtime);
            }

            sbhtml.AppendLine("</div> ");
        }


        public static void BuildAnswerHtml(StringBuilder sbhtml, CourseSubjectEntity dritem, String answer, SubjectShowTime showtime)
        {
            // Writes the feedback block: outside Exam it shows the user's answer with a verdict,
            // the correct answer and the explanation; then a redo button when answered outside
            // View, then the user's notes if enabled. It serves both inline page building and,
            // through GetDoAnswerHtml, the refresh of spananswer after a submit.
            sbhtml.AppendLine("<div style='border:solid 1px #A9BCF5;padding:3px;margin-top:3px;'>");

            // Exam hides all feedback, leaving only the redo button and notes.
            if (showtime != SubjectShowTime.Exam)
            {

                if (answer.Length > 0)
                {
                    sbhtml.AppendLine("您的答案:" + WebUtility.HtmlEncode(answer));

                    // The verdict uses MyScore as set by CheckAnswerIsCorrect. A score of 0 or
                    // less falls back to a trimmed, case-insensitive comparison with Answer, so an
                    // unscored but matching answer still reads as correct. A full score reads
                    // correct and anything between reads partly correct, e.g. MultiSelect AB
                    // against ABC worth 2 at 0.5 per letter scores 1.
                    if (dritem.MyScore <= 0)
                    {
                        sbhtml.AppendLine((answer.Trim().Equals(dritem.Answer, StringComparison.OrdinalIgnoreCase)) ? "<font color=\"green\">(答对了)</font>" : "<font color=\"" + (_subjectshowmode == 0 ? "red" : "#9b93ff") + "\">(答错了)</font>");
                    }
                    else if (dritem.MyScore == dritem.SubjectScore)
                    {
                        sbhtml.AppendLine("<font color=\"green\">(答对了)</font>");
                    }
                    else
                    {
                        sbhtml.AppendLine("<font color=\"brown\">(部分答对)</font>");
                    }

                    sbhtml.AppendLine("<br/>");
                }

                // The correct answer is shown whether or not the user answered; Description breaks
                // lines on \r\n, unlike title and question, which break on \n.
                sbhtml.AppendLine("正确答案:<font color=\"green\">" + dritem.Answer + "</font><br/>");


                if (dritem.Description.Length > 0)
                {
                    sbhtml.AppendLine("解题思路:");
                    sbhtml.AppendLine(dritem.Description.Replace("\r\n", "<br/>"));
                    sbhtml.AppendLine("<br/>");
                }
            }
            // Redo is offered only for an existing answer and not in View mode, matching the pages
            // that define clearanswer; _showfunmode 0 gives a 60% wide button, any other value
            // 35%.
            if (answer.Length > 0 && showtime != SubjectShowTime.View)
            {
                if (_showfunmode == 0)
                {
                    sbhtml.AppendLine("<button type='button' id='btnredo' style='width:60%'" + (_buildcss ? " class='button green'" : "") + " onclick='clearanswer()' >重新答题</button>");
                }
                else
                {
                    sbhtml.AppendLine("<button type='button' id='btnredo' style='width:35%'" + (_buildcss ? " class='button green'" : "") + " onclick='clearanswer()' >重新答题</button>");
                }
            }
            sbhtml.AppendLine("</div>");

            // With notes enabled, each render queries the notes for this SubjectId through a new
            // CourseHelper; a null or empty table produces no notes block.
            if (_showmynote > 0)
            {
                CourseHelper courseHelper = new CourseHelper();
                DataTable dtMsg = courseHelper.LoadMySubjectNoteList(dritem.SubjectId);

                if (dtMsg != null && dtMsg.Rows.Count > 0)
                {
                    sbhtml.AppendLine("<div style='border:solid 1px #A9BCF5;padding:3px;margin-top:3px;'>");
                    sbhtml.AppendLine("笔记:");
                    // tag is true only for the first row, so a <hr> separates consecutive notes
                    // but none precedes the first.
                    bool tag = true;
                    foreach (DataRow dr in dtMsg.Rows)
                    {
                        sbhtml.AppendLine("<br/>");

                        if (!tag)
                        {
                            sbhtml.AppendLine("<hr>");
                        }
                        tag = false;
                        // Note text is HTML-encoded before \r\n becomes <br/>, so the inserted
                        // breaks survive while markup typed into the note shows as text.
                        sbhtml.AppendLine(WebUtility.HtmlEncode(TypeConvert.ToString(dr["cnotetext"])).Replace("\r\n", "<br/>"));
                        sbhtml.AppendLine("<br/>");
                        sbhtml.AppendLine("<div style='color:gray;float:right;margin-top:3px;'>");
                        sbhtml.AppendLine(TypeConvert.ToDateTimeString(dr["dchangedate"]));

                        // The edit link calls the host's editmynote with the row's integer id.
                        sbhtml.AppendLine("<A href=\"javascript:window.myInterfaceName.editmynote(" + TypeConvert.ToInt(dr["id"]) + ")\">修改</A>");
                        sbhtml.AppendLine("</div>");
                    }
                    sbhtml.AppendLine("</br></div><br/>");
                }
            }
            sbhtml.AppendLine("<br/>");
        }
        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string GetDoAnswerHtml(CourseSubjectEntity dritem, String answer, SubjectShowTime showtime)
        {
            //显示解释
            StringBuilder sbhtml = new StringBuilder();

            // An empty or whitespace-only answer leaves sbhtml empty, so the resulting showanswer
            // call clears the spananswer panel.
            if (TypeConvert.ToString(answer).Trim().Length > 0)
            {
                BuildAnswerHtml(sbhtml, dritem, answer, showtime);
            }
            // Wraps the panel HTML as a JavaScript string literal inside a javascript: URL.
            // Backslashes are doubled before quotes are escaped; the reverse order would double
            // the backslashes added for the quotes and break the literal. So each backslash
            // becomes two and each double quote becomes backslash-quote.
            string strhtml = "javascript:showanswer(\"" + sbhtml.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\")";
            // Carriage returns and line feeds are removed because a JavaScript string literal
            // cannot span lines; in the HTML they are only whitespace.
            strhtml = strhtml.Replace("\r", "");
            strhtml = strhtml.Replace("\n", "");
            return strhtml;
        }
        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public static string GetDoFavoriteHtml(bool isCollect)
        {
            // Returns a javascript: URL that sets the text of the spancollect element to 取消收藏 when
            // the item is collected and 收藏 otherwise.
            return "javascript: document.getElementById(\"spancollect\").innerHTML=\"" + (isCollect ? "取消收藏" : "收藏") + "\";";
        }

        #endregion



        /// <summary>
        /// 检查是否答题
        /// </summary>
        /// <param name="dritem"></param>
        /// <returns></returns>
        public static bool CheckAnswerIsCorrect(CourseSubjectEntity dritem)
        {
            // Scores MyAnswer against Answer and writes the points to dritem.MyScore, reset to 0
            // first so an empty or wrong answer leaves 0. Returns true only for a correct answer;
            // partial MultiSelect credit sets MyScore but still returns false.
            decimal desow = 0;
            dritem.MyScore = desow;
            decimal totalscore = dritem.SubjectScore;
            // MyAnswer must be non-null; it is trimmed, while Answer is used untrimmed.
            string myanswer = dritem.MyAnswer.Trim();

            if (myanswer.Length == 0)
            {
                return false;
            }
            bool isCorrect = false;
            string rightanswer = dritem.Answer;
            SubjectType subjectType = dritem.SubjectType;
            //完全一样得满分
            if (myanswer.Equals(rightanswer, StringComparison.OrdinalIgnoreCase))
            {
                // A case-insensitive exact match is correct for every type, e.g. ab matches AB.
                isCorrect = true;
            }
            else
            {
                // MultiSelect partial credit: every chosen letter must occur in the correct
                // answer, checked case-sensitively, so one wrong letter leaves 0.
                if (subjectType == SubjectType.MultiSelect)
                {
                    
                    desow = 0; //默认按回答错误
                    //选多个，如果都在里面只是没全部选出来，则自己算一个扣分。
                    bool matchtag = true;
                    foreach (char ch in myanswer.ToCharArray())
                    {
                        if (rightanswer.IndexOf(ch) == -1)
                        {
                            matchtag = false;
                            break;
                        }
                    }
                    if (matchtag && isCorrect == false)
                    {
                        // Each chosen letter earns _MultiGuessDeductPoints, e.g. AB against ABC at
                        // 0.5 gives 1.
                        desow = _MultiGuessDeductPoints * myanswer.Length;
                        // If that reaches the full score, the credit becomes the full score minus
                        // the per-letter amount for each missing letter, floored at 0. E.g. for a
                        // 1-point question, AB against ABC: 2 × 0.5 = 1 is not below 1, so the
                        // score becomes 1 − 0.5 × 1 = 0.5.
                        if (desow >= totalscore)
                        {
                            desow = totalscore - _MultiGuessDeductPoints * (rightanswer.Length - myanswer.Length);
                            if (desow < 0)
                            {
                                desow = 0;
                            }
                        }
                    }
                }
                else if (subjectType == SubjectType.Memo)
                {
                    // Memo: Answer is a comma-separated list of required fragments, and the answer
                    // is correct when each fragment occurs somewhere in it, in any order,
                    // case-sensitively. E.g. Answer 北京,上海 accepts 上海和北京; an empty fragment, as a
                    // trailing comma leaves, is always found.
                    isCorrect = true;
                    string[] arr = rightanswer.Split(',');
                    if (arr.Length > 0)
                    {

                        foreach (string sbj in arr)
                        {
                            if (myanswer.IndexOf(sbj) == -1)
                            {
                                isCorrect = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isCorrect = false;
                    }
                }
            }

            // Correct answers earn the full SubjectScore. Types other than MultiSelect and Memo
            // are correct only through the exact match, so a MultiGuess answer AB against ABC
            // scores 0.
            if (isCorrect && desow == 0)
            {
                desow = totalscore;
            }

            dritem.MyScore = desow;

            return isCorrect;
        }
        #region 构建答案
        /// <summary>
        /// 构建题目HTML 预留服务端调用
        /// </summary>
        /// <param name="dritem">题目</param>
        /// <param name="showtime">显示模式</param>
        /// <param name="subjectType">类型</param>
        /// <returns></returns>
        public static void BuildSubjectHtml_SplitAnswerMode(StringBuilder sbhtml, CourseSubjectEntity dritem, int curLocation, SubjectShowTime showtime, SubjectType subjectType, bool showAnswer, string subjectTypeTitle, bool showSubjectTypeTitle)
        {

            // Writes the same page as BuildSubjectHtml but can show parsed option text beside each
            // control. In TestInError mode it clears MyAnswer on the caller's entity only when it
            // already matches the correct answer, case-insensitively, so a wrong earlier answer
            // stays selected and its feedback shown.
            if (showtime == SubjectShowTime.TestInError)
            {
                if (dritem.MyAnswer.Equals(dritem.Answer, StringComparison.OrdinalIgnoreCase))
                {
                    dritem.MyAnswer = string.Empty;
                }
            }

            decimal dsocre = dritem.SubjectScore;
            String scorestr = dsocre.ToString("0.###");
            int displayItemNumber = curLocation + 1;
            //构建页面
            sbhtml.AppendLine("<html>\r\n");

            if (_showbackgroundimage)
            {
                sbhtml.AppendLine("<body bgcolor=\"" + _backColor + "\" background=\"file:///android_asset/bg_subject.png\" style=\"font-size:" + _fontSize + ";background-position: center center;\">\r\n");
            }
            else
            {
                sbhtml.AppendLine("<body bgcolor=\"" + _backColor + "\" style=\"font-size:" + _fontSize + "\">\r\n");
            }
            string divHtmlString = BuildPStringOfHtml();


            // The header with number, type title and score is optional here; showSubjectTypeTitle
            // false drops both it and the rule under it.
            if (showSubjectTypeTitle)
            {
                sbhtml.AppendLine(divHtmlString + "第 <FONT color=" + (_subjectshowmode == 0 ? "red" : "#9b93ff") + ">" + displayItemNumber.ToString() + "</FONT> 题：" + subjectTypeTitle + "(本题" + scorestr + "分)</div>\r\n");
                sbhtml.AppendLine("<hr>");
            }


            String title = dritem.Title;
            String question = dritem.Question;


            if (title.Length > 0)
            {
                sbhtml.AppendLine(divHtmlString);
                sbhtml.AppendLine(title.Replace("\n", "<br/>"));
                sbhtml.AppendLine("</div>");
                sbhtml.AppendLine("\r\n");
            }
            // Outside View mode the question text goes to BuildAnswerItems_SplitAnswerMode, which
            // may split it into option labels and emits the controls inside this div. In View mode
            // the question is printed plainly and BuildAnswerItems, which emits no controls for
            // View, adds only the answer panel after the div.
            if (question.Length > 0)
            {
                sbhtml.AppendLine("<br/>");
                sbhtml.AppendLine(divHtmlString);
                if (!CourseSubjectUtil.isView(showtime))
                {
                    BuildAnswerItems_SplitAnswerMode(sbhtml, question, dritem, showtime, subjectType, showAnswer);
                }
                else
                {
                    sbhtml.AppendLine(question.Replace("\n", "<br/>"));
                }
                sbhtml.AppendLine("</div>");
                sbhtml.AppendLine("\r\n");

                sbhtml.AppendLine("<br/>");
                sbhtml.AppendLine("\r\n");
                if (CourseSubjectUtil.isView(showtime))
                {
                    BuildAnswerItems(sbhtml, dritem, showtime, subjectType, showAnswer);
                }
            }
            else
            {
                // With no question text there is nothing to split, so the standard controls are
                // used directly.
                sbhtml.AppendLine("<br/>");
                sbhtml.AppendLine("\r\n");
                BuildAnswerItems(sbhtml, dritem, showtime, subjectType, showAnswer);
            }


            sbhtml.AppendLine("</body>\r\n");
            sbhtml.AppendLine("</html>");

        }


        /// <summary>
        /// 构建题目答案部分的HTML
        /// </summary>
        /// <param name="dritem"></param>
        /// <param name="showtime"></param>
        /// <returns></returns>
        public static void BuildAnswerItems_SplitAnswerMode(StringBuilder sbhtml, string question, CourseSubjectEntity dritem, SubjectShowTime showtime, SubjectType subjectType, bool showAnswer)
        {

            // Renders controls whose labels are option texts cut out of the question. Only Check
            // continues with AnswerCount 0, using its two fixed radios; any other type without
            // options prints the question and hands over to BuildAnswerItems.
            int answercount = dritem.AnswerCount;
            List<string> queslist = new List<string>();//问题列表
            if (answercount == 0)
            {
                if (subjectType == SubjectType.Check)
                {
                    answercount = 2;
                }
                else
                {
                    sbhtml.AppendLine(question.Replace("\n", "<br/>"));
                    sbhtml.AppendLine("<br/>");
                    BuildAnswerItems(sbhtml, dritem, showtime, subjectType, showAnswer);
                    return;
                }
            }

            // Check fills queslist with 对 and 错, though the Check branch below writes those labels
            // itself.
            if (subjectType == SubjectType.Check)
            {
                queslist.Add("对");
                queslist.Add("错");
            }
            else if (subjectType == SubjectType.Single || subjectType == SubjectType.MultiSelect || subjectType == SubjectType.MultiGuess)
            {
                // Choice questions need the question to split into exactly answercount parts; on
                // failure, null or empty, the question is printed whole and BuildAnswerItems
                // renders lettered controls instead.
                queslist = BuildAnswerArrayList(question, answercount);
                if (queslist == null || queslist.Count == 0)
                {
                    sbhtml.AppendLine("<div style=\"padding:3px;color:" + _foreColor + "\" id=\"spanansweritem\">");
                    sbhtml.AppendLine(dritem.Question.Replace("\n", "<br/>"));
                    sbhtml.AppendLine("<br/>");
                    BuildAnswerItems(sbhtml, dritem, showtime, subjectType, showAnswer);
                    sbhtml.AppendLine("<div>\r\n");
                    return;
                }
            }
            //显示选项
            String myanswer = dritem.MyAnswer; //我的答案
            bool hadAnswered = (myanswer.Length > 0); //显示 滑动答题

            // The script block matches BuildAnswerItems: the same doanswer, clearanswer and
            // showanswer functions and the same answeritem_ and spananswer ids, so
            // GetDoAnswerHtml's output works on either layout.
            if (showtime != SubjectShowTime.View)
            {
                sbhtml.AppendLine(" <script type=\"text/javascript\">\r\n");

                sbhtml.AppendLine("function doanswer(itemvalue)\r\n");
                sbhtml.AppendLine(" { \r\n");
                sbhtml.AppendLine("var hadanswer = true;\r\nif(itemvalue=='' || itemvalue==null) hadanswer=false;\r\n");
                if (subjectType == SubjectType.MultiGuess || subjectType == SubjectType.MultiSelect)
                {
                    sbhtml.AppendLine("if(itemvalue=='1'){\r\n");
                    sbhtml.AppendLine("itemvalue='';");
                    sbhtml.AppendLine("for(var i=0;i<" + answercount.ToString() + ";i++){\r\n");
                    sbhtml.AppendLine("var chkitem=document.getElementById(\"answeritem_\" + i);\r\n");
                    sbhtml.AppendLine("if(chkitem.checked) itemvalue+=chkitem.value;\r\n");
                    sbhtml.AppendLine("}\r\n");
                    sbhtml.AppendLine("if(itemvalue==''){alert('请选择答案');return;}");
                    sbhtml.AppendLine("}\r\n");
                }

                // true   js方法名
                sbhtml.AppendLine("  myInterfaceName.doAnswer(itemvalue);\r\n");

                for (int i = 0; i < answercount; i++)
                {
                    sbhtml.AppendLine(" document.getElementById(\"answeritem_" + i.ToString() + "\").disabled=hadanswer; \r\n");

                    switch (subjectType)
                    {
                        case SubjectType.Text:
                        case SubjectType.SingleText:
                            break;
                        default:
                            if (subjectType != SubjectType.Memo)
                            {
                                sbhtml.AppendLine("if(hadanswer==false){ document.getElementById(\"answeritem_" + i.ToString() + "\").checked=false;} \r\n");
                            }
                            break;
                    }

                }

                if (subjectType == SubjectType.MultiGuess || subjectType == SubjectType.MultiSelect)
                {
                    sbhtml.AppendLine("if(hadanswer==true) {document.getElementById(\"btnsumitanswer\").style.display=\"none\";} \r\n");
                    sbhtml.AppendLine(" else {document.getElementById(\"btnsumitanswer\").style.display=\"block\"; }\r\n");
                }


                sbhtml.AppendLine("}\r\n");
                sbhtml.AppendLine("function clearanswer()\r\n");
                sbhtml.AppendLine(" { doanswer(\"\");  }\r\n");
                sbhtml.AppendLine("function showanswer(url)\r\n");
                sbhtml.AppendLine(" { document.getElementById(\"spananswer\").innerHTML= url;  }\r\n");
                sbhtml.AppendLine(" </script>\r\n");

                // Unlike the standard layout, this container has no border.
                sbhtml.AppendLine("<div style=\"padding:3px;color:" + _foreColor + "\" id=\"spanansweritem\">");

                int chkchk;

                switch (subjectType)
                {
                    case SubjectType.Text: // 简答
                    case SubjectType.SingleText: // 简答
                    case SubjectType.Memo: //单项填空
                        // Text types never split the question; it is printed inside the container
                        // above the field.
                        sbhtml.AppendLine(dritem.Question.Replace("\n", "<br/>"));
                        sbhtml.AppendLine("<br/>");
                        sbhtml.AppendLine("\r\n<b>请输入答案:</b>");
                        sbhtml.AppendLine("<div>\r\n");
                        if (subjectType == SubjectType.SingleText)
                        {

                            sbhtml.AppendLine("<input type=\"text\" name=\"txt\" id=\"answeritem_0\" onchange=\"doanswer(this.value)\">" + WebUtility.HtmlEncode(myanswer) + "</input>\r\n");
                        }
                        else
                        {

                            sbhtml.AppendLine("<textarea rows=\"3\" cols=\"30\" name=\"txt\" id=\"answeritem_0\" onchange=\"doanswer(this.value)\">" + WebUtility.HtmlEncode(myanswer) + "</textarea>\r\n");
                        }
                        sbhtml.AppendLine("<br/><button type=\"button\"  class=\"button green\" style=\"width:60%" + (hadAnswered ? ";display:none" : "") + "\" id=\"btnsumitanswer\"  onclick=\"doanswer(document.getElementById('answeritem_0').value)\" >确认</button>\r\n");//样式写在css文件中
                        sbhtml.AppendLine("</div>\r\n");
                        break;

                    default:
                        sbhtml.AppendLine("\r\n<b>请选择答案:</b>");
                        sbhtml.AppendLine("<div>\r\n");

                        // Each true/false radio carries a label element with css-label whatever
                        // _buildcss is, and is followed by a line break.
                        if (subjectType == SubjectType.Check)
                        {
                            sbhtml.AppendLine("<input type=\"radio\" name=\"radioCheck\" " + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_0\" value=\"对\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals("对") ? " checked" : "") + ">" +
                                "<label for=\"answeritem_0\" class=\"css-label\">对</label>" +
                                "</input><br/>");
                            sbhtml.AppendLine("&nbsp;&nbsp;");
                            sbhtml.AppendLine("<input type=\"radio\" name=\"radioCheck\"" + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_1\" value=\"错\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals("错") ? " checked" : "") + ">" +
                                "<label for=\"answeritem_1\" class=\"css-label\">错</label>" +
                                "</input><br/>");

                        }
                        else
                        {
                            // Each option gets a rule, then a radio or checkbox whose value is
                            // still the letter A, B, ... while the label shows the parsed text,
                            // e.g. value B with label B.banana. queslist holds exactly answercount
                            // entries on this path, so queslist[ti] is in range.
                            chkchk = 65;//A字母
                            for (int ti = 0; ti < answercount; ti++)
                            {
                                string answervalue = ((char)(chkchk + ti)).ToString();
                                sbhtml.AppendLine("<hr style=\"border-color:#d9dbdc;border:1px;height:1px;\">");
                                sbhtml.AppendLine("&nbsp;&nbsp;");
                                if (subjectType == SubjectType.Single)
                                {
                                    // The single-choice pre-check here ignores case, unlike the
                                    // standard layout.
                                    sbhtml.AppendLine("<input type=\"radio\" name=\"radioSingle\" " + (_buildcss ? " class=\"css-radiobox\"" : "") + " id=\"answeritem_" + ti.ToString() + "\" value=\"" + answervalue + "\" onclick=\"doanswer(this.value)\"" + (myanswer.Equals(answervalue, StringComparison.OrdinalIgnoreCase) ? " checked" : "") + "><label for=\"answeritem_" + ti.ToString() + "\" " + (_buildcss ? " class=\"css-label\"" : "") + ">" + queslist[ti] + "</label></input><br/>");
                                }
                                else
                                {
                                    sbhtml.AppendLine("<input type=\"checkbox\" name=\"checkboxSelect\"" + (_buildcss ? " class=\"css-checkbox\"" : "") + "  id=\"answeritem_" + ti.ToString() + "\" value=\"" + answervalue + "\""
                                    + (myanswer.IndexOf(answervalue) != -1 ? " checked" : "")
                                    + " ><label for=\"answeritem_" + ti.ToString() + "\""
                                    + (_buildcss ? " class=\"css-labelchk\"" : "") + " >" + queslist[ti] + "</label></input><br/>");
                                }
                            }

                            if (subjectType != SubjectType.Single)
                            {
                                sbhtml.AppendLine("<br/><button type=\"button\" " + (_buildcss ? "  class=\"button green\"" : "") + " style=\"width:60%" + (hadAnswered ? ";display:none" : "") + "\" id=\"btnsumitanswer\"  onclick=\"doanswer('1')\" >确认</button>\r\n");//样式写在css文件中
                            }
                        }
                        sbhtml.AppendLine("</div>\r\n");
                        break;



                }
                sbhtml.AppendLine("</div> ");
            }
            //用户答案

            sbhtml.AppendLine("<div style=\"color:" + _foreColor + "\" id=\"spananswer\">");

            // Same panel rule as BuildAnswerItems: filled now when answered, when showAnswer is
            // set, or in View mode.
            if (hadAnswered || showAnswer || showtime == SubjectShowTime.View)
            {
                BuildAnswerHtml(sbhtml, dritem, myanswer, showtime);
            }

            sbhtml.AppendLine("</div>");
        }
        /// <summary>
        /// 构建题目的选项列表
        /// </summary>
        /// <param name="question">题目内容</param>
        /// <param name="answercount">选项数</param>
        /// <returns>返回题目的选项列表</returns>
        public static List<string> BuildAnswerArrayList(string question, int answercount)
        {
            // Splits question into answercount option strings by locating the letters B, C, ...
            // each followed by a separator. The result has exactly answercount entries, is empty
            // when the text is too short or a letter is missing, and is null when a letter occurs
            // but never with the separator after it. The first entry runs from the start of the
            // question up to B.
            char[] answerChar = new char[answercount];
            int byC = 65;//A字母
            for (int i = 0; i < answercount; i++)
            {
                answerChar[i] = (char)(byC + i);
            }
            List<string> queslist = new List<string>();//问题列表
            // Trimmed first, so a leading space cannot hide a leading A; the text must be longer
            // than answercount to be split at all.
            question = question.Trim();
            char[] arrChar = question.ToCharArray();
            int qL = question.Length;
            if (queslist.Count == 0 && qL > answercount)
            {
                int starti = 0;
                int lasti = 0;
                char byl = '\0';
                //首个字符
                if (arrChar[0] == 'A')
                {
                    // If the text opens with A and a separator (. 、 space : ： 。 ．), that separator
                    // is fixed as the one every later letter must be followed by; otherwise byl
                    // stays unset and the first qualifying letter fixes it.
                    byl = arrChar[1];
                    if (byl != '.' && byl != '、' && byl != ' ' && byl != ':' && byl != '：' && byl != '。' && byl != '．')
                    {
                        byl = '\0';
                    }
                }
                // Letters from B upward are searched in order, each from just past the previous
                // split, so options must appear in alphabetical order.
                for (int i = 1; i < answercount; i++)
                {
                    char curchar = answerChar[i];
                    int curchari = question.IndexOf(curchar, starti);
                    bool isinsert = false;
                    // A letter that is absent, at position 0 or at the last position adds no
                    // entry; that leaves fewer than answercount entries, which the final count
                    // check turns into an empty list.
                    if (curchari > 0 && curchari < qL - 1)
                    {
                        // Walks through later occurrences of the letter until one is followed by
                        // the separator, so a B inside option text, as in Bob, is passed over.
                        while (curchari != -1)
                        {
                            // With no separator fixed yet, the first occurrence followed by an
                            // accepted character fixes it; an occurrence followed by anything else
                            // is rejected and byl is reset.
                            if (byl == '\0')
                            {
                                if (curchari < qL - 1)
                                {
                                    byl = arrChar[curchari + 1];
                                    switch (byl)
                                    {
                                        case '.': //A．
                                        case '、': //A、
                                        case ':':
                                        case '：':
                                        case ' ':
                                        case '。':
                                        case '．':
                                            isinsert = true;
                                            break;
                                        default:
                                            byl = '\0';
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                if (curchari < qL - 1)
                                {
                                    isinsert = (byl == arrChar[curchari + 1]);
                                }
                            }
                            if (isinsert)
                            {
                                break;
                            }
                            else
                            {
                                // Keeps searching past a rejected occurrence; when none is left
                                // IndexOf gives -1 and the loop ends with isinsert false.
                                if (curchari < qL - 1)
                                {
                                    starti = curchari + 1;
                                    curchari = question.IndexOf(curchar, starti);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }
                        if (isinsert)
                        {
                            // Trace for A.apple B.banana C.cherry with answercount 3: B is found
                            // at 8 with . after it, so A.apple is added and lasti becomes 8; C is
                            // found at 17, so B.banana is added, and as C is the last letter the
                            // rest, C.cherry, is added too.
                            queslist.Add(question.Substring(lasti, curchari - lasti).Trim());
                            lasti = curchari;
                            starti = curchari + 1;
                            // The text after the last letter becomes the final option, untrimmed.
                            if (i == answercount - 1)
                            {
                                queslist.Add(question.Substring(lasti));
                            }
                        }
                        // A letter that occurs only without the separator aborts the whole parse
                        // with null rather than an empty list; the caller treats both alike.
                        if (!isinsert)
                        {
                            return null;
                        }

                    }

                }
                // Any shortfall, e.g. answercount 1 where the loop never runs, yields an empty
                // list rather than a partial one.
                if (queslist.Count != answercount)
                {
                    queslist.Clear();
                }
            }
            return queslist;
        }

        #endregion
    }
}
