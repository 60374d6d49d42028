// Stand-in for the host client that creates NAVPictureViewer over COM. It creates the host's
// windows and one PictureForm, prints the form's events as they come, and calls the form's
// members from the lines of standard input on the form's UI thread, until the input ends.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAVPictureViewer;

namespace HostStubs
{
    /// <summary>
    /// The host client.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            HostWindows.Create();
            PictureForm form = new PictureForm();
            form.PictureDelete += delegate { Console.WriteLine("PictureDelete"); };
            form.PicturePasted += delegate { Console.WriteLine("PicturePasted"); };
            // Invoke needs the form's handle, so it is created before the reader thread starts.
            IntPtr handle = form.Handle;
            Thread reader = new Thread(delegate()
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                        form.Invoke(new MethodInvoker(delegate { Console.WriteLine(Call(form, line)); }));
                }
                form.Invoke(new MethodInvoker(Application.Exit));
            });
            reader.IsBackground = true;
            reader.Start();
            Application.Run();
        }

        /// <summary>
        /// Calls the member of INAVPictureViewer that a line names, with the line's arguments: a
        /// stream is a file path, opened for LoadPicture and created for GetPicture; "" is an
        /// empty string.
        /// </summary>
        /// <returns>What the method returns or the property holds, or the exception's message</returns>
        public static string Call(INAVPictureViewer viewer, string line)
        {
            string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            PropertyInfo property = typeof(INAVPictureViewer).GetProperty(words[0]);
            if (property != null)
                return Convert.ToString(property.GetValue(viewer, null), CultureInfo.InvariantCulture);
            MethodInfo method = typeof(INAVPictureViewer).GetMethod(words[0]);
            if (method == null)
                return "No member " + words[0];
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length != words.Length - 1)
                return method.Name + " takes " + parameters.Length + " arguments";
            object[] arguments = new object[parameters.Length];
            FileStream file = null;
            try
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    string word = words[i + 1] == "\"\"" ? "" : words[i + 1];
                    if (parameters[i].ParameterType == typeof(object))
                    {
                        file = method.Name == "GetPicture" ? File.Create(word) : File.OpenRead(word);
                        arguments[i] = new ComStream(file);
                    }
                    else
                    {
                        arguments[i] = Convert.ChangeType(word, parameters[i].ParameterType, CultureInfo.InvariantCulture);
                    }
                }
                object result = method.Invoke(viewer, arguments);
                return method.ReturnType == typeof(void) ? "done" : Convert.ToString(result, CultureInfo.InvariantCulture);
            }
            catch (TargetInvocationException e)
            {
                return e.InnerException.Message;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                if (file != null) file.Close();
            }
        }
    }
}
