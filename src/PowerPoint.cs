/*
 * Wraps one PowerPoint automation session: the constructor starts the application, and an Open
 * overload must run before any slide, save or text call, because those all use the presentation it
 * sets. Close must run last; it releases both COM objects and ends the application. Slides are
 * addressed by one-based index.
 */
using System;
using System.Text;
using Microsoft.Office.Core;
using Ppt = Microsoft.Office.Interop.PowerPoint;

namespace PowerPointService
{
    public class PowerPoint
    {
        private Ppt.ApplicationClass _app = null;
        private Ppt.Presentation _ppt = null;

        /// <summary>
        /// 实例化 Application 对象
        /// </summary>
        public PowerPoint()
        {
            _app = new Ppt.ApplicationClass();
        }

        /// <summary>
        /// 新建一个Presentation对象
        /// </summary>
        public void Open()
        {
            // The argument shows the new empty presentation in a window.
            _ppt = _app.Presentations.Add(MsoTriState.msoCTrue);
        }

        public void Open(string filePath)
        {
            // Opens the file for editing and titled, so that Save writes back to it, with no window.
            _ppt = _app.Presentations.Open(filePath, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoFalse);
        }

        /// <summary>
        /// 激活软件
        /// </summary>
        public void Active()
        {
            _app.Activate();
        }

        public void AddBlankPage()
        {
            // Inserting at count + 1 appends, so with 3 slides the new blank slide becomes slide
            // 4.
            _ppt.Slides.Add(GetPageCount() + 1, Ppt.PpSlideLayout.ppLayoutBlank);
        }

        public void FillBackGround(int index, string picPath)
        {
            // Detaching the slide from the master background lets the picture fill set next apply
            // to this slide alone.
            _ppt.Slides[index].FollowMasterBackground = MsoTriState.msoFalse;
            _ppt.Slides[index].Background.Fill.UserPicture(picPath);
        }

        public void SaveAsPNG(string savePath)
        {
            // Exports the slides as PNG images instead of a presentation file; the third argument
            // asks for TrueType fonts to be embedded.
            _ppt.SaveAs(savePath, Ppt.PpSaveAsFileType.ppSaveAsPNG, MsoTriState.msoCTrue);
        }

        public int GetPageCount()
        {
            return _ppt.Slides.Count;
        }

        public void Save()
        {
            _ppt.Save();
        }

        public void SaveAs(string savePath)
        {
            _ppt.SaveAs(savePath, Ppt.PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoTriStateMixed);
        }

        /// <summary>
        /// 关闭ppt文件
        /// </summary>
        public void Close()
        {
            // The presentation is closed and released before the application quits; afterwards
            // both fields are null, so any later call on this object throws.
            _ppt.Close();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(_ppt);
            _ppt = null;

            _app.Quit();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(_app);
            _app = null;

            // Forces collection of leftover COM wrappers so the PowerPoint process can exit.
            GC.Collect();
        }

        /// <summary>
        /// 获取PPT文本
        /// </summary>
        public string GetAllText()
        {
            StringBuilder st = new StringBuilder();
            foreach (Ppt.Slide slide in _ppt.Slides)
            {
                foreach (Ppt.Shape shape in slide.Shapes)
                {
                    // Shapes without a text frame are skipped, and empty frames add no blank
                    // lines; with no text at all the result is an empty string.
                    if (shape.HasTextFrame == MsoTriState.msoTrue)
                    {
                        if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            st.AppendLine(shape.TextFrame.TextRange.Text);
                        }
                    }
                }
            }

            return st.ToString();
        }
    }
}
