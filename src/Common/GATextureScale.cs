/*
 * Resizes a Texture2D in place by nearest-pixel or bilinear sampling, splitting the destination
 * rows across threads. Func_Point and Func_Bilinear both go through Func_ThreadedScale. It reads
 * the source pixels, fills the shared static ratios and widths, and runs Func_PointScale or
 * Func_BilinearScale over row ranges. It then waits until every range reports done and writes the
 * result back with Resize, SetPixels and Apply. All working state is static, so two scales must
 * not overlap or they overwrite each other's buffers. Each method first checks its DelegateBridge
 * field and, when one is set, forwards the call there instead of running its own body.
 */
namespace Common {
    using System.Threading;
    using UnityEngine;
    using XLua;

    public class GATextureScale {
        /// <summary>
        /// Source pixels from GetPixels, row-major with w entries per row; workers only read it.
        /// </summary>
        private static Color[] texColorsVar;
        /// <summary>
        /// Destination buffer of w2 times the new height; each worker writes only its own rows, so
        /// ranges never touch the same index.
        /// </summary>
        private static Color[] newColorsVar;
        private static int w;
        /// <summary>
        /// Source columns per destination column; the formula differs between point and bilinear,
        /// see Func_ThreadedScale.
        /// </summary>
        private static float ratioXVar;
        private static float ratioYVar;
        /// <summary>
        /// Destination width: the row stride into newColorsVar and the inner loop bound of both
        /// workers.
        /// </summary>
        private static int w2;
        /// <summary>
        /// Count of finished row ranges, incremented under mutexVar and polled by the calling
        /// thread.
        /// </summary>
        private static int finishCountVar;
        /// <summary>
        /// Created on the first scale and reused; it guards only the increment of finishCountVar.
        /// </summary>
        private static Mutex mutexVar;

        /// <summary>
        /// Every field and method of this class is static, so an instance carries no state.
        /// </summary>
        public GATextureScale()
        {
            var c = _c__Hotfix0_ctor;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Nearest-pixel resize to newWidth by newHeight; the call blocks, and tex has its new size
        /// and pixels on return.
        /// </summary>
        public static void Func_Point(Texture2D tex, int newWidth, int newHeight)
        {
            var c = __Hotfix0_Func_Point;
            if (c != null)
            {
                c.__Gen_Delegate_Imp41(tex, newWidth, newHeight);
            }
            else
            {
                Func_ThreadedScale(tex, newWidth, newHeight, false);
            }
        }

        public static void Func_Bilinear(Texture2D tex, int newWidth, int newHeight)
        {
            var c = __Hotfix0_Func_Bilinear;
            if (c != null)
            {
                c.__Gen_Delegate_Imp41(tex, newWidth, newHeight);
            }
            else
            {
                Func_ThreadedScale(tex, newWidth, newHeight, true);
            }
        }

        private static void Func_ThreadedScale(Texture2D tex, int newWidth, int newHeight, bool useBilinear)
        {
            var c = __Hotfix0_Func_ThreadedScale;
            if (c != null)
            {
                c.__Gen_Delegate_Imp186(tex, newWidth, newHeight, useBilinear);
            }
            else
            {
                texColorsVar = tex.GetPixels();
                newColorsVar = new Color[newWidth * newHeight];
                if (useBilinear)
                {
                    // Uses (width-1)/newWidth so j*ratio stays below width-1 and floor+1 is still
                    // a valid column. Example: width 5 to newWidth 10 gives 0.4; column 9 samples
                    // 3.6, blending source columns 3 and 4 with weight 0.6.
                    ratioXVar = 1f / (((float) newWidth) / ((float) (tex.width - 1)));
                    ratioYVar = 1f / (((float) newHeight) / ((float) (tex.height - 1)));
                }
                else
                {
                    // Nearest sampling uses width/newWidth: width 4 to newWidth 2 gives 2, so
                    // destination column 1 takes source column 2.
                    ratioXVar = ((float) tex.width) / ((float) newWidth);
                    ratioYVar = ((float) tex.height) / ((float) newHeight);
                }
                w = tex.width;
                w2 = newWidth;
                // At most one range per row. Example: 4 processors and newHeight 10 give 4 ranges
                // of 10/4=2 rows.
                int num = Mathf.Min(SystemInfo.processorCount, newHeight);
                int num2 = newHeight / num;
                // Reset before any worker starts, since each range adds one when it ends.
                finishCountVar = 0;
                if (mutexVar == null)
                {
                    mutexVar = new Mutex(false);
                }
                if (num > 1)
                {
                    int index = 0;

                    // Starts num-1 background threads. In the example above they take rows 0-2,
                    // 2-4 and 4-6.
                    for (index = 0; index < (num - 1); index++)
                    {
                        ThreadData parameter = new ThreadData(num2 * index, num2 * (index + 1));
                        ParameterizedThreadStart start = useBilinear ? new ParameterizedThreadStart(Func_BilinearScale) : new ParameterizedThreadStart(Func_PointScale);
                        Thread thread = new Thread(start);
                        thread.Start(parameter);
                    }
                    // The calling thread's range ends at newHeight, not num2*num, so rows left
                    // over by the integer division (6-10 above) still get scaled.
                    ThreadData data2 = new ThreadData(num2 * index, newHeight);
                    if (useBilinear)
                    {
                        Func_BilinearScale(data2);
                    }
                    else
                    {
                        Func_PointScale(data2);
                    }
                    // Sleeps in 1 ms steps until all num ranges, this thread's included, have
                    // reported, because SetPixels needs the complete buffer.
                    while (finishCountVar < num)
                    {
                        Thread.Sleep(1);
                    }
                }
                else
                {
                    // With one processor or one row, the whole image is scaled on the calling
                    // thread and no wait is needed.
                    ThreadData data3 = new ThreadData(0, newHeight);
                    if (useBilinear)
                    {
                        Func_BilinearScale(data3);
                    }
                    else
                    {
                        Func_PointScale(data3);
                    }
                }
                // Resize sets the new dimensions before SetPixels, which expects exactly
                // newWidth*newHeight colours. Apply then uploads the result.
                tex.Resize(newWidth, newHeight);
                tex.SetPixels(newColorsVar);
                tex.Apply();
            }
        }

        /// <summary>
        /// obj must be a ThreadData; anything else makes the cast throw InvalidCastException.
        /// </summary>
        public static void Func_BilinearScale(object obj)
        {
            var c = __Hotfix0_Func_BilinearScale;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(obj);
            }
            else
            {
                ThreadData data = (ThreadData) obj;
                for (int i = data.start; i < data.end; i++)
                {
                    // Source rows above and below the sample point. num3 and num4 are their start
                    // offsets, and the fraction of i*ratioYVar weights the vertical blend.
                    int num2 = (int) Mathf.Floor(i * ratioYVar);
                    int num3 = num2 * w;
                    int num4 = (num2 + 1) * w;
                    int num5 = i * w2;
                    for (int j = 0; j < w2; j++)
                    {
                        int num7 = (int) Mathf.Floor(j * ratioXVar);
                        float num8 = (j * ratioXVar) - num7;
                        // Blends horizontally within both source rows, then vertically between the
                        // two results.
                        newColorsVar[num5 + j] = Func_ColorLerpUnclamped(Func_ColorLerpUnclamped(texColorsVar[num3 + num7], texColorsVar[(num3 + num7) + 1], num8), Func_ColorLerpUnclamped(texColorsVar[num4 + num7], texColorsVar[(num4 + num7) + 1], num8), (i * ratioYVar) - num2);
                    }
                }
                mutexVar.WaitOne();
                finishCountVar++;
                mutexVar.ReleaseMutex();
            }
        }

        /// <summary>
        /// Each destination pixel copies exactly one source pixel, with no blending.
        /// </summary>
        public static void Func_PointScale(object obj)
        {
            var c = __Hotfix0_Func_PointScale;
            if (c != null)
            {
                c.__Gen_Delegate_Imp6(obj);
            }
            else
            {
                ThreadData data = (ThreadData) obj;
                for (int i = data.start; i < data.end; i++)
                {
                    // Truncates the scaled row to pick a source row, then multiplies by the source
                    // width to get its offset.
                    int num2 = ((int) (ratioYVar * i)) * w;
                    int num3 = i * w2;
                    for (int j = 0; j < w2; j++)
                    {
                        newColorsVar[num3 + j] = texColorsVar[(int) (num2 + (ratioXVar * j))];
                    }
                }
                mutexVar.WaitOne();
                finishCountVar++;
                mutexVar.ReleaseMutex();
            }
        }

        /// <summary>
        /// Interpolates all four channels, alpha included, without clamping value. Example: r going
        /// from 0.2 to 0.7 at value 0.6 gives 0.5.
        /// </summary>
        private static Color Func_ColorLerpUnclamped(Color c1, Color c2, float value)
        {
            var c = __Hotfix0_Func_ColorLerpUnclamped;
            if (c != null)
            {
                return c.__Gen_Delegate_Imp187(c1, c2, value);
            }
            return new Color(c1.r + ((c2.r - c1.r) * value), c1.g + ((c2.g - c1.g) * value), c1.b + ((c2.b - c1.b) * value), c1.a + ((c2.a - c1.a) * value));
        }

        /// <summary>
        /// Half-open destination row range [start, end), handed to a worker through Thread.Start.
        /// </summary>
        public class ThreadData
        {
            public int start;
            public int end;

            public ThreadData(int s, int e)
            {
                this.start = s;
                this.end = e;
                var c = _c__Hotfix0_ctor;
                if (c != null)
                {
                    c.__Gen_Delegate_Imp41(this, s, e);
                }
            }

            private static DelegateBridge _c__Hotfix0_ctor;
        }

        /// <summary>
        /// XLua hotfix bridges, one per method; a non-null bridge replaces that method's body.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Func_Point;
        private static DelegateBridge __Hotfix0_Func_Bilinear;
        private static DelegateBridge __Hotfix0_Func_ThreadedScale;
        private static DelegateBridge __Hotfix0_Func_BilinearScale;
        private static DelegateBridge __Hotfix0_Func_PointScale;
        private static DelegateBridge __Hotfix0_Func_ColorLerpUnclamped;
    }
}
