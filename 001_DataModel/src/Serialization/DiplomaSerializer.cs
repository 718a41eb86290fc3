using System.Runtime.Serialization;
using Old = DataModel.Serialization.Diploma.Old;

namespace DataModel.Serialization;

/// <summary>
/// Reads and writes diploma templates (.tpl): the diploma page of the print settings, with its
/// images and texts, in the older DiplomTemplate XML, which carries the images' bytes beside the
/// places they are printed at.
/// </summary>
public class DiplomaSerializer
{
	/// <summary>
	/// Reads a template into a diploma page named after the file. Its images are added to
	/// imagesList, where the print settings keep their images; an image whose Id is already there
	/// is not added again, so the first copy wins. Placed images with no image in the file are
	/// left out.
	/// </summary>
	public PageSetting Deserialize(string path, IdentityList<MemoryImage> imagesList)
	{
		Old.DiplomTemplate template;
		using (FileStream stream = new(path, FileMode.Open, FileAccess.Read))
		{
			template = (Old.DiplomTemplate)new DataContractSerializer(typeof(Old.DiplomTemplate)).ReadObject(stream);
		}

		// Older templates store no paper size, which reads as Undefined and is printed on A4.
		PageSetting page = new()
		{
			Name = Path.GetFileNameWithoutExtension(path),
			IsDiploma = true,
			PaperSize = template.PaperSize == PaperSizeType.Undefined ? PaperSizeType.A4 : template.PaperSize,
			LogoHeight = 0,
			FootHeight = 0
		};

		foreach (Old.PrintImage image in template.PrintImages ?? [])
		{
			if (!imagesList.ContainsKey(image.Id))
			{
				imagesList.AddItem(new MemoryImage(image.Id, Convert.FromBase64String(image.Image)));
			}
		}

		foreach (Old.PrintImageReference item in template.Content?.PrintImages ?? [])
		{
			MemoryImage image = imagesList.TryFind(item.Id);
			if (image != null)
			{
				page.MainImages.Add(new PrintImage(image.Image, item.Id)
				{
					Left = item.Left,
					Top = item.Top,
					Width = item.Width,
					Height = item.Height,
					Opacity = item.Opacity
				});
			}
		}

		foreach (Old.PrintText item in template.Content?.PrintTexts ?? [])
		{
			page.MainTexts.Add(new PrintText(item.Text, item.DateTimeFormat, item.Category, item.FontFamily, item.FontSize, item.FontStyle, item.FontColor)
			{
				Align = item.Align,
				Left = item.Left,
				Top = item.Top,
				Width = item.Width,
				Height = item.Height,
				Opacity = item.Opacity
			});
		}

		return page;
	}

	/// <summary>
	/// Writes the main images and texts of the diploma page, with the bytes of each image once.
	/// </summary>
	public void Serialize(string path, PageSetting diploma)
	{
		Old.DiplomTemplate template = new()
		{
			PaperSize = diploma.PaperSize,
			PrintImages = diploma.MainImages
				.Where(x => x.Image != null)
				.GroupBy(x => x.Id)
				.Select(x => new Old.PrintImage { Id = x.Key, Image = Convert.ToBase64String(x.First().Image) })
				.ToList(),
			Content = new Old.DiplomaContent
			{
				PrintImages = diploma.MainImages.Select(x => new Old.PrintImageReference
				{
					Id = x.Id,
					Left = x.Left,
					Top = x.Top,
					Width = x.Width,
					Height = x.Height,
					Opacity = x.Opacity
				}).ToList(),
				PrintTexts = diploma.MainTexts.Select(x => new Old.PrintText
				{
					Text = x.Text,
					DateTimeFormat = x.DateTimeFormat,
					Category = x.Category,
					Align = x.Align,
					Left = x.Left,
					Top = x.Top,
					Width = x.Width,
					Height = x.Height,
					FontFamily = x.FontFamily,
					FontSize = x.FontSize,
					FontStyle = x.FontStyle,
					FontColor = x.FontColor,
					Opacity = x.Opacity
				}).ToList()
			}
		};

		using FileStream stream = new(path, FileMode.Create, FileAccess.Write);
		new DataContractSerializer(typeof(Old.DiplomTemplate)).WriteObject(stream, template);
	}
}
