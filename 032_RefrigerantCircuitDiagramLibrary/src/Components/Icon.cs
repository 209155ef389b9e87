/*
 * Paints a Grid with an image file loaded through ResourceManager, sharing one image loader per
 * file name among all Icons. On Loaded an Icon takes or creates the loader in a static store,
 * registers as a reference and uses the loader's image as an ImageBrush background. On Unloaded it
 * drops its reference, and the last Icon to go disposes the loader and removes it from the store.
 * Animated images run on ImageAnimator callbacks, which post to a referencing Icon's dispatcher
 * and write the next frame into every referencing Icon's brush. The static pause, resume and
 * manual methods act on every loader in the store.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;

    public class Icon : Grid
    {
        /// <summary>
        /// Holds the file name, which is read only when the element loads; a later change takes
        /// effect only after the Icon is unloaded and loaded again.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty;

        /// <summary>
        /// Loader shared with other Icons of the same file; null while unloaded or when the file
        /// was not found.
        /// </summary>
        private IconImageManager m_imgManager;
        private ImageBrush m_imgBrush;

        /// <summary>
        /// Static and keyed by the ImageSource name, so all Icons using the same name share one
        /// loader.
        /// </summary>
        private static Dictionary<string, IconImageManager> ImageManagerStoreure;


        public string ImageSource 
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }


        static Icon()
        {
            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(Icon));
            ImageManagerStoreure = new Dictionary<string, IconImageManager>();
        }

        public Icon()
        {
            // Ties the loader's reference count to the element's time in the visual tree; an Icon
            // that loads again takes a loader again.
            Loaded += OnLoaded_Icon;
            Unloaded += OnUnloaded_Icon;
        }


        private void OnLoaded_Icon(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ImageSource))
            {
                CreateImageManager(ImageSource);
            }
        }

        private void OnUnloaded_Icon(object sender, RoutedEventArgs e)
        {
            DisposeImageManager();
        }


        /// <summary>
        /// Unhooks every loader from ImageAnimator; brushes keep the frame last shown.
        /// </summary>
        public static void PauseAnimation()
        {
            foreach (var v in ImageManagerStoreure.Values)
                v.StopAnimation();
        }


        public static void AnimateManually(double prog)
        {
            // Queued on the dispatcher of the calling thread. Speed 2 makes prog from 0 to 1 run
            // each animation twice.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(()
                =>
            {
                foreach (var x in ImageManagerStoreure.Values)
                    x.RenderAnimationManually(prog, 2);
            }));
        }


        public static void ResumeAnimation()
        {
            foreach (var v in ImageManagerStoreure.Values)
                v.StartAnimation();
        }

        private void CreateImageManager(string fileName)
        {
            // When no file exists at the path from ResourceManager.GetIconPath, nothing is set: no
            // loader and no background.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(ResourceManager.GetIconPath(fileName)))
            {
                // Reuses the loader for this name, so the file is decoded once however many Icons
                // show it.
                if (!ImageManagerStoreure.ContainsKey(fileName))
                    ImageManagerStoreure[fileName] = new IconImageManager(fileName);

                m_imgManager = ImageManagerStoreure[fileName];
                m_imgManager.AddReference(this);

                m_imgBrush = new ImageBrush();
                m_imgBrush.ImageSource = m_imgManager.ImageAsImageSource;

                // A still image is frozen because its brush never changes. An animated one must
                // stay writable because frame updates assign ImageSource on it.
                if (!m_imgManager.CanAnimate)
                    m_imgBrush.Freeze();
                Background = m_imgBrush;
            }
        }

        private void DisposeImageManager()
        {
            if (m_imgManager != null)
            {
                m_imgManager.RemoveReference(this);
                // The last reference disposes the loader, then removes it by its stored path,
                // which equals the key used in CreateImageManager.
                if (!m_imgManager.RefList.Any())
                {
                    m_imgManager.Dispose();
                    ImageManagerStoreure.Remove(m_imgManager.ImageFilePath);
                }
                m_imgManager = null;
            }

            m_imgBrush = null;
            Background = null;
        }


        /// <summary>ImageManager</summary>
        private class IconImageManager
        {
            private string m_imgFilePath;
            public string ImageFilePath
            {
                get { return m_imgFilePath; }
                set { m_imgFilePath = value; }
            }

            /// <summary>
            /// Decoded bitmap with all its frames; set to null on Dispose, which
            /// PresentAnimationFrame checks.
            /// </summary>
            private System.Drawing.Bitmap m_imgBitmap;
            public System.Drawing.Bitmap ImageAsBitmap
            {
                get { return m_imgBitmap; }
                set { m_imgBitmap = value; }
            }

            private System.Windows.Media.ImageSource m_imageSource;
            public System.Windows.Media.ImageSource ImageAsImageSource
            {
                get { return m_imageSource; }
                set { m_imageSource = value; }
            }

            private List<Icon> m_refList = new List<Icon>();
            public IEnumerable<Icon> RefList
            {
                get { return m_refList; }
            }

            /// <summary>
            /// Next frame for timer-driven playback, wrapping to 0 after the last frame.
            /// </summary>
            private int m_castIndex;

            /// <summary>
            /// Read in StartAnimation; wraps m_castIndex and scales manual progress.
            /// </summary>
            private int m_frameCounts;

            /// <summary>
            /// Orders disposal against frame presentation.
            /// </summary>
            private object m_lockObj = new object();


            public bool CanAnimate
            {
                get { return ImageAnimator.CanAnimate(ImageAsBitmap); }
            }


            public IconImageManager(string imgFilePath)
            {
                ImageFilePath = imgFilePath;
                // The bitmap stays alive for frame extraction until Dispose.
                ImageAsBitmap = new System.Drawing.Bitmap(ResourceManager.GetIconStreamFromFile(imgFilePath));
                ImageAsImageSource = ResourceManager.BitmapToBitmapSource(ImageAsBitmap, 0);

                if (CanAnimate)
                    StartAnimation();
            }


            public void Dispose()
            {
                lock (m_lockObj)
                {
                    // Under the lock, this unhooks the animation and drops this path's cached
                    // frames before the bitmap goes; nulling it makes a frame already queued
                    // return early.
                    if (CanAnimate)
                    {
                        StopAnimation();
                        BitmapImageDics.Remove(ImageFilePath);
                    }

                    ImageAsBitmap.Dispose();
                    ImageAsBitmap = null;
                }
            }


            public void AddReference(Icon icon)
            {
                // Locked because the ImageAnimator callback reads the list from its own thread.
                lock (m_refList)
                {
                    m_refList.Add(icon);
                }
            }

            public void RemoveReference(Icon icon)
            {
                lock (m_refList)
                {
                    m_refList.Remove(icon);
                }
            }


            public void StartAnimation()
            {
                m_frameCounts = ImageAsBitmap.GetFrameCount(new FrameDimension(ImageAsBitmap.FrameDimensionsList[0]));
                ImageAnimator.Animate(ImageAsBitmap, OnFrameChanged_Animation);
            }

            private void OnFrameChanged_Animation(object o, EventArgs e)
            {
                lock (m_refList)
                {
                    // Moves to the UI thread of the first referencing Icon, which owns the
                    // brushes; with no references, the tick is dropped.
                    if (m_refList.Any())
                        m_refList[0].Dispatcher.BeginInvoke(new Action(PresentAnimationFrame), null);
                }
            }

            public void StopAnimation()
            {
                ImageAnimator.StopAnimate(ImageAsBitmap, OnFrameChanged_Animation);
            }

            private void PresentAnimationFrame()
            {
                lock (m_lockObj)
                {
                    if (ImageAsBitmap == null) return;

                    // Uses m_castIndex, not the bitmap's current frame, so each tick advances one
                    // frame in order: with 4 frames, 0, 1, 2, 3, 0.
                    ImageSource value = ToBitmapImage(ImageFilePath, m_castIndex);
                    foreach (var img in m_refList) { img.m_imgBrush.ImageSource = value; }

                    if (++m_castIndex == m_frameCounts)
                        m_castIndex = 0;
                }
            }

            /// <summary>
            /// Static cache keyed by file path, then frame index; filled lazily and shared by all
            /// loaders of a path.
            /// </summary>
            private static Dictionary<string, Dictionary<int, ImageSource>> BitmapImageDics = new Dictionary<string, Dictionary<int, ImageSource>>();
            private ImageSource ToBitmapImage(string key, int frameIndex)
            {
                if (!BitmapImageDics.ContainsKey(key))
                    BitmapImageDics[key] = new Dictionary<int, ImageSource>();
                if (!BitmapImageDics[key].ContainsKey(frameIndex))
                    BitmapImageDics[key][frameIndex] = ResourceManager.BitmapToBitmapSource(ImageAsBitmap, frameIndex);
                return BitmapImageDics[key][frameIndex];
            }

            public void RenderAnimationManually(double prog, int speed)
            {
                if (!CanAnimate) return;

                // Fractional part of prog times speed, scaled to a frame. E.g. prog 0.75, speed 2
                // and 10 frames give 1.5, then 0.5, then frame 5. m_castIndex is left untouched.
                int frameIndex = (int)(prog * speed % 1 * m_frameCounts);
                ImageSource value = ToBitmapImage(ImageFilePath, frameIndex);
                foreach (var img in m_refList) { img.m_imgBrush.ImageSource = value; }
            }
        }
    }
}
