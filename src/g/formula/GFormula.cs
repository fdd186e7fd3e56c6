/*
 * Runs numeric formulas defined as global Lua functions in one shared UniLua state. initialize
 * must be called first; it loads either a .lua file or a packed file that is unmasked and
 * decompressed first. runFormula and runIntFormula lock the state, push the arguments, call the
 * named function and pop its single result.
 */
using System;
using UniLua;
using g.utils;

namespace g.formula
{
    public class GFormula
    {
        private static ILuaState Lua;

        public static void initialize(string filePath)
        {
            Lua = LuaAPI.NewState();
            Lua.L_OpenLibs();

            ThreadStatus result = ThreadStatus.LUA_RESUME_ERROR;

            if (filePath.EndsWith("lua"))
            {
                result = Lua.L_DoFile(filePath);
            }
            else
            {

                System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open);
                byte[] c = new byte[fs.Length];
                fs.Read(c, 0, (int)fs.Length);
                fs.Close();

                // Only the first c.Length / 100 bytes are XORed, with a key that starts at the
                // file length and rises by one per byte. For a 1000-byte file, bytes 0 to 9 are
                // XORed with 1000 to 1009, truncated to a byte.
                int key = c.Length;
                for (int i = 0; i < c.Length / 100; i++)
                {
                    c[i] = (byte)(c[i] ^ key);
                    key += 1;
                }

                c = GCompressUtil.DecompressBytes(c);

                string s = System.Text.Encoding.UTF8.GetString(c);

                result = Lua.L_DoString(s);
            }
            // On failure the Lua error message is on top of the stack, and it becomes the
            // exception text.
            if (result != ThreadStatus.LUA_OK)
                throw new Exception(Lua.ToString(-1));


        }

        public static double runFormula(string formulaName, params double[] formulaParams)
        {
            lock (Lua)
            {
                Lua.GetGlobal(formulaName);

                if (!Lua.IsFunction(-1))
                    throw new Exception(formulaName + " 不是公式 ");

                foreach (double p in formulaParams)
                {
                    double arg = (double)p;
                    Lua.PushNumber(arg);
                }

                Lua.Call(formulaParams.Length, 1);

                double result = Lua.ToNumber(-1);

                // Popping the result leaves the stack as it was before the call.
                Lua.Remove(-1);

                return result;
            }
        }

        public static int runIntFormula(string formulaName, params int[] formulaParams)
        {
            lock (Lua)
            {
                Lua.GetGlobal(formulaName);

                if (!Lua.IsFunction(-1))
                    throw new Exception(formulaName + " 不是公式 ");

                foreach (int p in formulaParams)
                {
                    Lua.PushInteger(p);
                }

                Lua.Call(formulaParams.Length, 1);

                int result = Lua.ToInteger(-1);

                Lua.Remove(-1);

                return result;
            }
        }
    }
}
