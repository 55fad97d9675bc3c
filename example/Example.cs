/*
 * Prints a deck's slide count and text, adds a picture-backed slide, then saves the deck and slide
 * PNGs.
 */
#:project ../src/PowerPointService.csproj
var ppt = new PowerPointService.PowerPoint();
ppt.Open(args[0]);
Console.WriteLine($"{ppt.GetPageCount()} slides");
Console.Write(ppt.GetAllText());
ppt.AddBlankPage();
ppt.FillBackGround(ppt.GetPageCount(), args[1]);
ppt.SaveAs(args[2]);
ppt.SaveAsPNG(args[3]);
Console.WriteLine($"{ppt.GetPageCount()} slides now");
