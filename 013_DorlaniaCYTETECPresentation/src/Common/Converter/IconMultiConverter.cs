/*
 * Chooses the thumbnail or icon for a bound item, where values[0] holds a kind tag and values[1] a
 * path or address. Image files are decoded as their own thumbnails. Other files get the icon that
 * Icon.GetFileTypeAndIcon finds for their path or extension, and that icon is returned directly.
 * Web addresses get the .html icon, and page, mask, book and unknown kinds get fixed pack-URI
 * images. Each chosen path is loaded into a 200 by 200 BitmapImage, and failures inside the main
 * try give null.
 */
using System;
using System.IO;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dorlania.CYTETEC.Presentation.Common.Image;

namespace Dorlania.CYTETEC.Presentation.Common.Converter
{
    public class IconMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply at least two values, and values[0] is read before any try
            // block.
            string kind = values[0].ToString();
            string filePath = "";

            string extensionStr = "";
            try
            {
                // Turns the extension into the wildcard form that the checks below and
                // GetFileTypeAndIcon use. For example, "C:\docs\a.JPG" gives "*.JPG", and a name
                // with no extension gives "*". If values[1] cannot be read or parsed, the string
                // falls back to "".
                extensionStr = "*" + Path.GetExtension(values[1].ToString());
            }
            catch
            {
                extensionStr = "";
            }

            ImageSource imageSource = null;

            try
            {
                switch (kind)
                {
                    case "file":
                        if (File.Exists(values[1].ToString()))
                        {
                            if (extensionStr != null)
                            {
                                // These raster formats are matched case-insensitively and loaded
                                // as the file itself, so the user sees the picture rather than a
                                // generic icon.
                                if (extensionStr.Equals("*.png", StringComparison.OrdinalIgnoreCase) || extensionStr.Equals("*.jpg", StringComparison.OrdinalIgnoreCase) || extensionStr.Equals("*.gif", StringComparison.OrdinalIgnoreCase) || extensionStr.Equals("*.ico", StringComparison.OrdinalIgnoreCase) || extensionStr.Equals("*.tiff", StringComparison.OrdinalIgnoreCase) || extensionStr.Equals("*.bmp", StringComparison.OrdinalIgnoreCase))
                                {
                                    filePath = values[1].ToString();
                                    break;
                                }
                                else if (Dorlania.CYTETEC.Presentation.Common.Image.Icon.GetFileTypeAndIcon(values[1].ToString(), ref imageSource))
                                {
                                    return imageSource;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                filePath = "noImage.png";
                                break;
                            }

                        }
                        else if (extensionStr != null && Dorlania.CYTETEC.Presentation.Common.Image.Icon.GetFileTypeAndIcon(extensionStr, ref imageSource))
                        {
                            return imageSource;
                        }
                        else
                        {
                            filePath = "noImage.png";
                            break;
                        }

                    case "http":
                        {
                            // Every web address shares the icon associated with "*.html". The
                            // lookup's result is not checked, so imageSource is returned even if
                            // the lookup fails.
                            Dorlania.CYTETEC.Presentation.Common.Image.Icon.GetFileTypeAndIcon("*.html", ref imageSource);
                            return imageSource;
                        }
                    case "page":
                    case "mask":
                        filePath = "pack://application:,,,/Images/move.png";
                        break;
                    case "book":
                        filePath = "pack://application:,,,/Images/book.png";
                        break;
                    default:
                        filePath = "pack://application:,,,/Images/noImage.png";
                        break;
                }

                // Branches that break without setting a path end up on the default no-image
                // resource here.
                if (filePath == "") filePath = "pack://application:,,,/Images/noImage.png";

                try
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                    // OnLoad reads the whole image during EndInit, so the source file is not kept
                    // open after conversion.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = new Uri(filePath);
                    // Setting both decode sizes makes WPF decode straight to 200 by 200 pixels
                    // whatever the source aspect ratio, which keeps memory per thumbnail small.
                    bitmapImage.DecodePixelHeight = 200;
                    bitmapImage.DecodePixelWidth = 200;
                    bitmapImage.EndInit();
                    return bitmapImage;

                }
                catch
                {
                    // An unreadable or invalid image URI yields null, and the bound image shows
                    // nothing.
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // ConvertBack only splits the incoming text at commas into separate strings.
            string[] array = value.ToString().Split(',');
            return array;
        }
    }
}
