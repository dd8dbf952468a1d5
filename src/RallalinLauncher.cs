/*
 * Finds the runtime executable beside the launcher or in a fixed subfolder, then starts it with
 * that folder as the working directory. It forwards the launcher's own arguments, re-quoted into
 * one command line. A missing executable or any exception is shown in a message box instead of
 * being thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

internal class RallalinLauncher
{
    [STAThread]
    private static void Main(string[] args)
    {
        try
        {
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            string runtimeExePath = Path.Combine(currentDir, "jade_runtime.exe");
            string subDirPath = Path.Combine(currentDir, "제이드AI비서_PC배포용");
            string subRuntimeExePath = Path.Combine(subDirPath, "jade_runtime.exe");

            string targetExe = null;
            string workDir = currentDir;

            // The launcher's own folder is checked first, and the working directory follows
            // whichever copy is chosen.
            if (File.Exists(runtimeExePath))
            {
                targetExe = runtimeExePath;
                workDir = currentDir;
            }
            else if (File.Exists(subRuntimeExePath))
            {
                targetExe = subRuntimeExePath;
                workDir = subDirPath;
            }

            if (targetExe == null)
            {
                MessageBox.Show("제이드 AI 비서 실행 엔진(jade_runtime.exe)을 찾을 수 없습니다.\n폴더 압축이 완전히 풀렸는지 확인해 주세요.", "제이드 AI 비서", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = targetExe;
            startInfo.WorkingDirectory = workDir;
            if (args != null && args.Length > 0)
            {
                // Main receives arguments already split, so each one is re-quoted before joining,
                // which lets the child parse back the same list.
                startInfo.Arguments = String.Join(" ", Array.ConvertAll(args, QuoteArgument));
            }
            startInfo.UseShellExecute = false;

            Process.Start(startInfo);
        }
        catch (Exception ex)
        {
            MessageBox.Show("실행 중 오류가 발생했습니다:\n" + ex.Message, "제이드 AI 비서", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private static string QuoteArgument(string arg)
    {
        if (arg == null)
            return "\"\"";
        // An empty string falls through and is emitted as "" so it still counts as an argument.
        if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
            return arg;
        StringBuilder sb = new StringBuilder("\"");
        int backslashes = 0;
        foreach (char ch in arg)
        {
            if (ch == '\\')
            {
                backslashes++;
                continue;
            }
            // Backslashes are doubled only before a quote, plus one more to escape it: a\"b
            // becomes "a\\\"b".
            sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
            sb.Append(ch);
            backslashes = 0;
        }
        // Trailing backslashes are doubled so the closing quote is not escaped; C:\my dir\ becomes
        // "C:\my dir\\".
        sb.Append('\\', backslashes * 2);
        return sb.Append('"').ToString();
    }
}
