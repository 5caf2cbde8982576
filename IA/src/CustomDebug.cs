/*
 * A persistent singleton writes log lines to a numbered file through a hidden cmd.exe. Start picks
 * the first unused name savePath+fileName+N and starts the shell. The static Log then writes "echo
 * … >> file" commands to the shell's standard input, so Log depends on Start having set the static
 * process and realPath. Buttons open a PowerShell window with a script on the clipboard that
 * follows every numbered file, or start an external viewer. OnDisable closes both processes and
 * can delete the file.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class CustomDebug : MonoBehaviour {

    #region Singleton
    private static CustomDebug instance;
    public static CustomDebug Instance {
        get {
            return instance;
        }
    }

    protected CustomDebug()
    {
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            // Copied to a static so the static Log can check it. Changing disable later does not
            // affect Log.
            disableInternal = disable;

            // DontDestroyOnLoad applies only to root objects, so it is skipped when the object has
            // a parent.
            if (transform.parent == null)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }
    #endregion

    public bool disable;
    public bool destroyFileOnDisable = true;
    public bool showGUI = true;

    public string savePath = @"C:\Users\dordezo_000\Desktop\";
    public string fileName = "debug";
    public string debugProgramPath = @"C:\Program Files (x86)\LogFusion\LogFusion.exe";

    private static string realPath;
    private static bool disableInternal;

    private static Process process;
    private Process process2;

    void Start()
    {
        if (!disable)
        {
            // If debug1 and debug2 already exist, the log becomes savePath+"debug3", with no
            // extension.
            int num = 1;
            bool find = true;
            while (find)
            {
                if (File.Exists(savePath + fileName + num))
                {
                    num += 1;
                }
                else
                {
                    realPath = savePath + fileName + num;
                    find = false;
                }
            }

            #region Hide cmd window
            // Standard input is redirected, so each line written to it runs as a typed command in
            // a shell with no visible window.
            ProcessStartInfo processInfo = new ProcessStartInfo("cmd.exe")
            {
                // redirect the output
                RedirectStandardOutput = false,
                RedirectStandardError = false,
                RedirectStandardInput = true,

                UseShellExecute = false,
                CreateNoWindow = true,
            };
            // connect to the spawned process
            process = Process.Start(processInfo);
            process.StandardInput.WriteLine("");
            // Creates the file right away by appending an empty line.
            process.StandardInput.WriteLine("echo. >> " + realPath);
            #endregion
        }
    }

    public static void Log(string text, bool checkStandalone = false, bool checkServer = false)
    {
        if (!disableInternal)
        {
            // For example, Log("hi", true, true) sends "echo Standalone: Client hi >> <realPath>".
            string commandText = "echo ";
            if (checkStandalone)
                commandText += "Standalone: ";
            if (checkServer)
                commandText += "Client ";
           
            commandText += EscapeForCmd(text) + " >> " + realPath;

            process.StandardInput.WriteLine(commandText);
        }
    }

    /// <summary>
    /// Turns line breaks into spaces, because each WriteLine ends a command. Then it prefixes cmd's
    /// special characters with "^" so echo prints them as text. "^" comes first in the list, so the
    /// carets added later are not escaped again; "a&amp;b" becomes "a^&amp;b".
    /// </summary>
    private static string EscapeForCmd(string text)
    {
        string escaped = text == null ? string.Empty : text.Replace("\r", " ").Replace("\n", " ");
        foreach (char special in "^&|<>()")
            escaped = escaped.Replace(special.ToString(), "^" + special);
        return escaped;
    }

    public void LaunchDebugJoiner()
    {
        #region Open PowerShell and copy commands
        ProcessStartInfo processInfo = new ProcessStartInfo("PowerShell.exe")
        {
            // redirect the output
            RedirectStandardOutput = false,
            RedirectStandardError = false,
            RedirectStandardInput = true,

            UseShellExecute = false,
            CreateNoWindow = false
        };

        // connect to the spawned process
        process2 = Process.Start(processInfo);

        // Collects the existing numbered files as a comma list such as "debug1,debug2", then drops
        // the trailing comma.
        string allInput = string.Empty;
        int num = 1;
        bool find = true;
        while (find)
        {
            if (File.Exists(savePath + fileName + num))
            {
                allInput += fileName + num + ",";
                num += 1;
            }
            else
            {
                allInput = allInput.Substring(0, allInput.Length - 1);

                find = false;
            }
        }

        // The script defines a workflow that runs Get-Content -Wait on each listed file in
        // parallel and writes the combined output to out.txt. It is meant to be pasted into the
        // PowerShell window opened above.
        GUIUtility.systemCopyBuffer = "cd " + savePath + "\r\n" +
            "Workflow Get-Tail {\r\n" +
            "Param([string[]]$Path)\r\n" +
            "\r\n" +
            "foreach -parallel ($file in $path) {\r\n" +
            "  Get-Content -path $file -wait\r\n" +
            "} #foreach\r\n" +
            "\r\n" +
            "} #end workflow\r\n" +
            "\r\n" +
            "Get-Tail (dir C:\\Users\\dordezo_000\\Desktop\\* -Include " + allInput + ").Fullname > out.txt\r\n";
        #endregion
    }

    public void LaunchDebugProgram()
    {
        Process.Start(debugProgramPath);
    }

    #region GUI
    void OnGUI()
    {
        if (showGUI && !disable)
        {
            // Buttons sit 110 px from the right edge at heights 10, 40 and 80.
            if (GUI.Button(new Rect(Screen.width - 110, 10, 100, 20), new GUIContent("Debug Joiner")))
            {
                LaunchDebugJoiner();
            }

            if (GUI.Button(new Rect(Screen.width - 110, 80, 100, 20), new GUIContent("test")))
            {
                Log("Client: hola", false, false);
            }

            if (GUI.Button(new Rect(Screen.width - 110, 40, 100, 20), new GUIContent("Debug Program")))
            {
                LaunchDebugProgram();
            }
        }
    }
    #endregion

    void OnDisable()
    {
        // Only the registered instance cleans up, so a duplicate destroyed in Awake leaves the
        // shared process and file alone.
        if (!disable && instance == this)
        {
            if (process != null)
            {
                process.CloseMainWindow();
                process.Close();
            }

            if (process2 != null)
            {
                process2.CloseMainWindow();
                process2.Close();
            }

            // realPath is set only in Start, so no file is deleted if Start never ran.
            if (destroyFileOnDisable && realPath != null)
                File.Delete(realPath);
        }
    }
}
