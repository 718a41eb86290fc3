/*
 * Global usings and aliases shared by every file of the project, plus Env, whose flags are fixed:
 * IsDebug is false and IsRelease is true.
 */
global using DataModel;
global using MmdColors = System.Drawing.Color;
global using MmdRectangle = System.Drawing.Rectangle;
global using SwimMeetManager.Core;
global using SwimMeetManager.Core.Extensions;
global using RalteVik.Lenex;
global using MmdImage = System.Drawing.Image;
global using PdfCell = DataModel.Pdf.Base.PdfCell;
global using PdfTable = DataModel.Pdf.Base.PdfTable;
namespace DataModel
{
    public static class Env
    {
        public static readonly bool IsDebug = false;

        public static readonly bool IsRelease = true;
    }
}
