// 授权组件 larkReg.enCodeClass / larkLic.LicClass 的替身（不是真正的授权组件）：
// 永远拒绝注册，不生成也不接受任何注册码。
using System;
using System.IO;

namespace larkReg
{
    public class enCodeClass
    {
        /// <summary>本机硬件号：取 /etc/machine-id（没有则取机器名）</summary>
        public string DriveSerial()
        {
            try { return File.ReadAllText("/etc/machine-id").Trim(); }
            catch (Exception) { return Environment.MachineName; }
        }

        /// <summary>不做任何编码，原样返回值的文本</summary>
        public string enCodeValue(ref object value)
        {
            return value == null ? "" : value.ToString();
        }
    }
}

namespace larkLic
{
    public class LicClass
    {
        /// <summary>替身永远未注册</summary>
        public bool IsReg()
        {
            return false;
        }

        /// <summary>替身永远注册失败</summary>
        public bool Register(int users, string name, string pwd)
        {
            return false;
        }
    }
}
