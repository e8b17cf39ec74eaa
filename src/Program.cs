/*
 * Runs skeleton tracking on one sample image and prints the result. Main sets up logging and
 * builds the Api from an activation key, trying the program data folder first and then the working
 * directory. It passes the Api to Run, which finds the model and image under the FAIM_SDK folder,
 * loads the model for the CPU, runs inference and prints each person's joint coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using Framosai.FAIM;
using Api = Framosai.FAIM.SkeletonTracking.Api;

namespace Framosai.Samples
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Skeleton tracking will be run on an image saved at ${FAIM_SDK}\\samples\\res\\images\\pose_dance.jpg... ");

            // Specify a logging level for the application
            // You can have logs printed in STD output or save them into a log file +/- limit their size
            Api.InitialiseLogging(LogLevel.DEBUG, true, false);

            // Create SkeletonTracking Interface
            Api objApi;

            // Read from the machine-level environment only; it can be null, and Run then falls
            // back to relative paths.
            string sFAIMDir = Environment.GetEnvironmentVariable("FAIM_SDK", EnvironmentVariableTarget.Machine);
            string sAppDataDir = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

            try
            {
                objApi = new Api(sAppDataDir + "\\FramosAI\\FAIM\\activation_key.json");
            }
            catch (Exception)
            {
                // Any exception from the first constructor call leads here, not only a missing key
                // file.
                Console.WriteLine("Could not find an activation key in the program data directory. Trying again in the working directory...");
                objApi = new Api("./activation_key.json"); // will throw an exception if it can not be found
            }

            Run(objApi, sFAIMDir);
        }

        internal static void Run(Api objApi, string sFAIMDir)
        {
            string sModelDir = ".\\models";
            string sResDir = ".\\";
            // With no FAIM_SDK value, the models and the image are looked up relative to the
            // working directory.
            if (sFAIMDir != null)
            {
                sModelDir = sFAIMDir + "\\bin\\models";
                sResDir = sFAIMDir + "\\samples\\res\\images\\";
            }

            // Load model
            objApi.LoadModel(Target_Compute_Device.COMPUTE_DEVICE_CPU, sModelDir +
                "\\skeleton-tracking\\FP32\\skeleton-tracking.faim");

            // Create color Image for C#
            string sImagePath = sResDir + @".\pose_dance.jpg";
            Bitmap colorImage = new Bitmap(sImagePath);

            // run prediction on image
            int iMode = 128;
            List<Api.SkeletonKeypoints> listSkeletons;
            // The image goes in by ref, so the call may replace it. Results come back in the out
            // list, one entry per detected person.
            objApi.RunInference(ref colorImage, iMode, out listSkeletons, 0);

            // print detected skeleton keypoints
            Console.WriteLine("# Persons detected: " + listSkeletons.Count);
            for (int i = 0; i < listSkeletons.Count; ++i)
            {
                Api.SkeletonKeypoints tempRes = listSkeletons[i];
                Console.WriteLine("Skeleton #" + i);
                // The skeleton and joint indices printed below are zero-based.
                for (int j = 0; j < tempRes.listJoints.Count; ++j)
                {
                    Api.Coordinate coords = tempRes.listJoints[j];
                    Console.WriteLine("\tJoint coordinate #" + j + ": " + coords.x + "; " + coords.y);
                }
            }

            // Waits for Enter so the output stays visible before the program exits.
            Console.Write("Press <Enter> to exit... ");
            Console.ReadLine();
        }
    }
}
