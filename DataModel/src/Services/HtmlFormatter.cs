/*
 * Builds a standalone HTML page listing the release notes for one version, with an embedded style
 * sheet. Each note becomes a list item whose CSS class is chosen from its Type. A hotfix heading
 * item is inserted whenever the hotfix number changes between consecutive notes.
 */
namespace DataModel.Services
{
    using DataModel.RalteVik.Models;

    using System;
    using System.Text;
    using System.Collections.Generic;

    public class HtmlFormatter
    {
        public string GetReleaseNotesHtml(IList<ReleaseNote> releaseNotes, string version)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<html>");
            sb.AppendLine("<head>");
            sb.AppendLine("<meta http-equiv='Content-Type' content='text/html;charset=UTF-8'>");
            sb.AppendLine("<style>" + Style + "</style>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine($"<h1>Novinky verze {version}</h1>");
            sb.AppendLine($"<ul>");

            // Hotfixes
            int hf = 0;
            foreach (var releaseNote in releaseNotes)
            {
                // hf holds the previous note's hotfix number, with null read as 0, so notes must
                // arrive grouped by hotfix. E.g. hotfixes null, null, 1, 1, 2 emit headings before
                // the third and fifth notes only, while a null after 1 emits a heading with an
                // empty number.
                if (hf != releaseNote.Hotfix.GetValueOrDefault())
                {
                    sb.AppendFormat($"<li><strong>Hotfix {releaseNote.Hotfix}:</strong></li>");
                }

                // Only exactly "New" and "Change" get their own classes; any other Type, including
                // null, falls back to featureBugfix.
                string cssClass = releaseNote.Type == "New" ? "featureNew" : releaseNote.Type == "Change" ? "featureChange" : "featureBugfix";

                sb.Append("<li><span class=\"" + cssClass + "\">" + releaseNote.Type + ": </span><span>" + releaseNote.Text + "</span></li>");
                hf = releaseNote.Hotfix.GetValueOrDefault();
            }

            sb.AppendLine("</ul>");
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            return sb.ToString();
        }

        #region Assets

        /// <summary>
        /// Inlined into the head by GetReleaseNotesHtml; the three feature classes colour the Type
        /// label of each note.
        /// </summary>
        private const string Style = "html { background-color: #e2e2e2; margin: 0; padding: 0; }\r\n" +
                                        "                                        body {color: #333; font-size: .85em; font-family: \"Segoe UI\", Verdana, Helvetica, Sans-Serif; margin: 0; padding: 0;}\r\n" +
                                        "                                        h1, h2, h3, h4, h5, h6 { color: #000; margin-bottom: 0; padding-bottom: 0; }\r\n" +
                                        "                                        h1 { font-size: 2em; }\r\n" +
                                        "                                        ul { margin-left: 5px; }\r\n" +
                                        "                                        li { list-style: none; margin-left: 0px; }\r\n" +
                                        "                                       .featureNew { color: green; font-weight: bold; }\r\n" +
                                        "                                       .featureChange { color: blue; font-weight: bold; }\r\n" +
                                        "                                       .featureBugfix { color: red; font-weight: bold; }";
        #endregion
    }
}
