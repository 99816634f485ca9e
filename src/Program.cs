/*
 * Reads an integer entry ID from the console, then turns the pictures named 1, 2 and 3 in the
 * working directory into 160 by 160 JPEG thumbnails inside the img folder. Only sources whose
 * thumbnail was saved go into imagesToRemove, and the optional deletion step at the end works from
 * that list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;

class Program
{
    static void Main(string[] args)
    {
        string f;
        string line;
        long ID = 0;
        bool idParsed = false;
        List<string> imagesToRemove = new List<string>();

        //creates "img" folder if there isn't one already
        if (!Directory.Exists("img"))
        {
            Directory.CreateDirectory("img");
        }

        string path = "img" + Path.DirectorySeparatorChar;
        Console.WriteLine("Type ID of entry in database");
        while (!idParsed) {
            line = Console.ReadLine();
            // A null line means the input has ended, so the program exits before any thumbnail is
            // made.
            if (line == null) return;
            try {
                // long.Parse throws on text that is not an integer or does not fit in a long, and
                // the catch prompts again.
                ID = long.Parse(line);
                idParsed = true;
            }
            catch {
                Console.WriteLine("You must enter an integer");
            }
        }
        for (int i = 1; i < 4; i++) {
            f = "";
            // Each later check overwrites f, so if several extensions exist the order png, bmp,
            // jpeg, jpg decides; with 2.jpg and 2.png present, 2.png is used.
            if (File.Exists(i + ".jpg")) f = i + ".jpg";
            if (File.Exists(i + ".jpeg")) f = i + ".jpeg";
            if (File.Exists(i + ".bmp")) f = i + ".bmp";
            if (File.Exists(i + ".png")) f = i + ".png";
            if (f != "") {
                Bitmap orgimage = null;
                try {
                    orgimage = new Bitmap(f);
                    // The picture is stretched to exactly 160 by 160, whatever its aspect ratio.
                    Image tb = orgimage.GetThumbnailImage(160, 160, null, IntPtr.Zero);
                    // For ID 42 and i 3 this gives img/42_img3.jpg.
                    string newfilename = path + ID + "_img" + i + ".jpg";
                    tb.Save(newfilename, ImageFormat.Jpeg);
                    tb.Dispose();
                    Console.WriteLine("imgage : " +  ID  + "_img" + i  + ".jpg was successfully created");
                    orgimage.Dispose();
                    // Queued only once its thumbnail is saved, so D never deletes a picture that failed.
                    imagesToRemove.Add(f);
                }
                catch {
                    if (orgimage != null) orgimage.Dispose();
                    Console.WriteLine("Could not convert image " + i + " to thumbnail");
                }
            }
        }

        Console.WriteLine("");
        Console.WriteLine("Press D to delete input images");
        Console.WriteLine("Press any key to close this program");
        line = Console.ReadLine();

        // Only a line that is exactly D or d deletes anything; any other line, or end of input,
        // leaves the sources in place.
        if (line == "D" | line == "d")
        {
            foreach (string image in imagesToRemove)
            {
                File.Delete(image);
            }
        }
    }
}
