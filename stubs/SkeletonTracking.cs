// Stand-in for the skeleton-tracking SDK, which no registry serves: it refuses
// every activation key and finds people by a plain rule in place of a network.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Framosai.FAIM
{
    public enum LogLevel { DEBUG }
    public enum Target_Compute_Device { COMPUTE_DEVICE_CPU }
}

namespace Framosai.FAIM.SkeletonTracking
{
    public class Api
    {
        public class Coordinate
        {
            public int x, y;
        }

        public class SkeletonKeypoints
        {
            public List<Coordinate> listJoints = new List<Coordinate>();
        }

        static bool bLogToStd;
        byte[] abModel;

        public static void InitialiseLogging(LogLevel eLevel, bool bStdOut, bool bFile)
        {
            bLogToStd = bStdOut;
        }

        // The activation check: a missing key throws, and so does any other
        public Api(string sKeyPath)
        {
            File.ReadAllBytes(sKeyPath);
            throw new UnauthorizedAccessException("Activation key refused");
        }

        public void LoadModel(Target_Compute_Device eDevice, string sModelPath)
        {
            abModel = File.ReadAllBytes(sModelPath);
            if (bLogToStd)
                Console.WriteLine("[DEBUG] Loaded model " + sModelPath);
        }

        // Each run of adjacent columns holding a dark pixel is one person, left to right
        public void RunInference(ref Bitmap image, int iMode, out List<SkeletonKeypoints> listSkeletons, int iFlags)
        {
            if (abModel == null)
                throw new InvalidOperationException("No model loaded");

            listSkeletons = new List<SkeletonKeypoints>();
            SkeletonKeypoints objSkeleton = null;
            for (int x = 0; x < image.Width; ++x)
            {
                Coordinate objTop = null;
                Coordinate objBottom = null;
                for (int y = 0; y < image.Height; ++y)
                {
                    if (image.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        objBottom = new Coordinate { x = x, y = y };
                        objTop = objTop ?? objBottom;
                    }
                }
                if (objTop == null)
                {
                    objSkeleton = null;
                    continue;
                }
                if (objSkeleton == null)
                {
                    objSkeleton = new SkeletonKeypoints();
                    objSkeleton.listJoints.AddRange(new[] { objTop, objTop, objTop, objBottom });
                    listSkeletons.Add(objSkeleton);
                }

                // Head, left end, right end, feet; the leftmost of equals stays
                List<Coordinate> listJoints = objSkeleton.listJoints;
                if (objTop.y < listJoints[0].y)
                    listJoints[0] = objTop;
                listJoints[2] = objTop;
                if (objBottom.y > listJoints[3].y)
                    listJoints[3] = objBottom;
            }
        }
    }
}
