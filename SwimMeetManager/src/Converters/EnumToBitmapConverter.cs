/*
 * Maps meet enums and entry state to embedded bitmap resources, each helper a plain lookup with a
 * fallback, and turns bitmaps into PNG bytes; the empty image is built once and reused.
 */
using System;
using System.Drawing;
using System.IO;
using DataModel;

namespace SwimMeetManager.Converters;

public static class EnumToBitmapConverter
{
    /// <summary>
    /// Any value other than Male or Female, including undefined enum values, gets the unisex image.
    /// </summary>
    public static Bitmap GetGenderImage( this Gender gender )
    {
        switch (gender)
        {
            case Gender.Male:
                return Properties.Resources.GenderMale;
            case Gender.Female:
                return Properties.Resources.GenderFemale;
            default:
                return Properties.Resources.GenderUnisex;
        }
    }

    /// <summary>
    /// Any status other than created or seeded shows the finished icon.
    /// </summary>
    public static Bitmap GetEventStatusImage( this EventStatus status )
    {
        switch (status)
        {
            case EventStatus.Created:
                return Properties.Resources.Delete;
            case EventStatus.Seeded:
                return Properties.Resources.Seeded;
            default:
                return Properties.Resources.Finished;
        }
    }

    /// <summary>
    /// Checks run in priority order: withdrawn beats not accepted, which beats finished, so an
    /// accepted unfinished entry shows Seeded.
    /// </summary>
    public static Bitmap GetEntryStatusImage( EntryBase entry )
    {
        if (entry.Withdrawn)
        {
            return Properties.Resources.Withdrawn;
        }

        if (!entry.IsAccepted)
        {
            return Properties.Resources.Delete;
        }

        if (entry.HasFinished)
        {
            return Properties.Resources.Finished;
        }

        return Properties.Resources.Seeded;
    }

    /// <summary>
    /// Lazy builds the bytes on first use only, so every caller receives the same array instance.
    /// </summary>
    private static readonly Lazy< byte[] > emptyImage = new Lazy< byte[] >( GetEmptyImageBytes );

    public static byte[] GetEmptyImage()
    {
        return emptyImage.Value;
    }

    private static byte[] GetEmptyImageBytes()
    {
        // A 1×1 transparent pixel saved as PNG.
        using var bitmap = new Bitmap( 1, 1 );
        bitmap.SetPixel( 0, 0, Color.Transparent );
        return bitmap.ToByteArray();
    }

    public static byte[] ToByteArray( this Bitmap bitmap )
    {
        using var stream = new MemoryStream();
        bitmap.Save( stream, System.Drawing.Imaging.ImageFormat.Png );
        return stream.ToArray();
    }
}
