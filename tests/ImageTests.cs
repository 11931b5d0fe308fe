/*
 * Tests post random bytes labelled image/png to the image upload pages, then compare what lands in
 * eip_doc_info_img after unzipping the stored content. Image derives the bytes from the file name,
 * so calling it again with the same name in the same run reproduces what was posted. NewName gives
 * each test its own file names to look up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Eip.Tests
{
    // 正文图片：OnlineBrowse 存一张并答回其地址，UploadToDatabase 存提交的每一张；内容压缩后入库
    public class ImageTests
    {
        static byte[] Image(string name)
        {
            byte[] b = new byte[700];
            // string.GetHashCode can differ between processes but is stable within one, so the
            // same name gives the same 700 bytes throughout a test run.
            new Random(name.GetHashCode()).NextBytes(b);
            return b;
        }

        static string Upload(Portal p, string path, params string[] names)
        {
            var files = new Tuple<string, string, byte[]>[names.Length];
            // Files are posted as fields file0, file1 and so on, in the order the names were
            // given.
            for (int i = 0; i < names.Length; i++) files[i] = Tuple.Create("file" + i, names[i], Image(names[i]));
            return p.PostFiles(path, new Dictionary<string, string>(), "image/png", files);
        }

        // 按文件名取出入库的图片并解压；记录的大小是压缩后的长度
        static byte[] Stored(string name)
        {
            byte[] zip = (byte[])Portal.Scalar("select content from eip_doc_info_img where filename=@f", "@f", name);
            // The recorded filesize must equal the compressed length, not the 700 original bytes.
            Assert.Equal(zip.Length, Portal.Count("select filesize from eip_doc_info_img where filename=@f", "@f", name));
            using (ZipInputStream z = new ZipInputStream(new MemoryStream(zip)))
            {
                // Only the first zip entry is read back.
                z.GetNextEntry();
                MemoryStream ms = new MemoryStream();
                z.CopyTo(ms);
                return ms.ToArray();
            }
        }

        static string NewName()
        {
            return "img" + Guid.NewGuid().ToString("N") + ".png";
        }

        [Fact]
        public void OnlineBrowse_StoresOneImageAndAnswersItsUrl()
        {
            string name = NewName();
            string page = Upload(Portal.SignIn(), "UploadImage/OnlineBrowse.aspx?DType=2", name);
            // itid 2 matches the DType=2 in the request, and the reply must carry this row's id in
            // window.returnValue.
            int id = Portal.Count("select ifid from eip_doc_info_img where filename=@f and itid=2 and mime='image/png'", "@f", name);
            Assert.Contains("window.returnValue=\"UploadImage/ShowImgFromDatabase.aspx?id=" + id + "\"", page);
            Assert.Equal(Image(name), Stored(name));
        }

        [Fact]
        public void UploadToDatabase_StoresEveryPostedImage()
        {
            string a = NewName(), b = NewName();
            Upload(Portal.SignIn(), "UploadImage/UploadToDatabase.aspx", a, b);
            Assert.Equal(Image(a), Stored(a));
            Assert.Equal(Image(b), Stored(b));
        }

        [Fact]
        public void NotSignedIn_SentToTheLoginPageAndNothingStored()
        {
            // This Portal never signed in. Each image page should answer with the script that
            // sends the parent frame to the login page, and an upload must leave no row.
            Portal p = new Portal();
            foreach (string page in new[] { "upload.aspx", "OnlineBrowse.aspx", "UploadToDatabase.aspx" })
                Assert.Contains("parent.location.href='../login.aspx'", p.Get("UploadImage/" + page));
            string name = NewName();
            Upload(p, "UploadImage/UploadToDatabase.aspx", name);
            Assert.Equal(0, Portal.Count("select count(*) from eip_doc_info_img where filename=@f", "@f", name));
        }
    }
}
