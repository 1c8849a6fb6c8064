/*
 * Merges several Visio .vsdx packages into one final package through System.IO.Packaging, one
 * source file per PackageMerge call. The constructor opens the final file, and PackageMerge is
 * then called once per source. The first call copies every page part unchanged and sets the
 * counters from its pages.xml. Later calls append their page entries and relationships to the
 * final pages.xml and copy their page parts under new numbers. LastPackage must be set before the
 * final call, which copies the non-page parts from that source and closes the final package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Security;

namespace Galdevia.ProVision.VV.Data
{
    class VVPackaging
    {
        #region Private members
        /// <summary>
        /// Format strings filled in with a page number, e.g. 4 gives page4.xml and
        /// /visio/pages/page4.xml.
        /// </summary>
        private const string PAGE_XML_STRING = "page{0}.xml";
        private const string PAGE_RELS_URI = "/visio/pages/_rels/page{0}.xml.rels";
        private const string PAGE_XML_URI = "/visio/pages/page{0}.xml";
        private const string PAGE_RELS_TYPE = "http://schemas.microsoft.com/visio/2010/relationships/page";

        private Package mFinalPackage;

        /// <summary>
        /// Next page number used for renamed page parts in the final package.
        /// </summary>
        private int mNextPage = 0;
        /// <summary>
        /// Next number used for both the rId and the page file name of a relationship added to the
        /// final pages.xml.
        /// </summary>
        private int mNextPageRel = 0;
        /// <summary>
        /// Next Page ID searched for in a later source's pages.xml.
        /// </summary>
        private int mNextElmID = 0;
        private bool mLastPackage = false;

        private Uri mPagesUri = new Uri("/visio/pages/pages.xml", UriKind.Relative);

        private bool mFirstPackage = true;

        /// <summary>
        /// Part-name prefixes that are copied only from the last source package.
        /// </summary>
        private string[] mCommonParts = {
                "/_rels",
                "/docProps",
                "/visio"};
        #endregion
        #region Constructors
        public VVPackaging(string sMergedFileName)
        {
            OpenFinalPackage(sMergedFileName);
        }
        #endregion
        #region Public members
        public Package FinalPackage
        {
            get
            {
                return mFinalPackage;
            }
        }
        public bool FirstPackage { set { mFirstPackage = value; } }
        public bool LastPackage { set { mLastPackage = value; } }

        public void PackageMerge(string sFileName)
        {
            //Open temp .vsdx file to merge.
            var sourcePackage = OpenPackage(sFileName);
            PackagePartCollection sourcePackageParts = sourcePackage.GetParts();
            // Matches every part under the pages folder, including pages.xml and the _rels folder.
            IEnumerable<PackagePart> tempFilePart = PackPartEnum(sourcePackageParts, "/visio/pages/");
            // Matches page*.xml and pages.xml but not the _rels folder, because those names start
            // with /visio/pages/_rels.
            IEnumerable<PackagePart> tempFileRelPart = PackPartEnum(sourcePackageParts, "/visio/pages/page");

            //Modify pages xml 
            var PagesPart = tempFileRelPart.GetEnumerator();
            PackagePart modifyPagesXMLPart = null;
            while (PagesPart.MoveNext())
            {
                if (PagesPart.Current.Uri.ToString().EndsWith("pages.xml"))
                {
                    modifyPagesXMLPart = PagesPart.Current;
                    break;
                }
            }
            // Runs while mFirstPackage still holds its value for this call; the flag is cleared
            // only after the page parts are saved, so both steps treat the same source as first or
            // later.
            ModifyPagesXML(modifyPagesXMLPart);

            //Save Page Only parts to final package
            SavePageXMLsToFinal(tempFilePart, tempFileRelPart);

            //Save "Common" parts to final package
            if (mLastPackage)
            {
                // Common parts come only from the last source; parts under /visio/pages are
                // filtered out in SaveCommonVVParts.
                int cPartCount = mCommonParts.Count();
                for (int i = 0; i < cPartCount; i++)
                {
                    IEnumerable<PackagePart> packageCommon = PackPartEnum(sourcePackageParts, mCommonParts[i]);
                    SaveCommonVVParts(packageCommon);

                }

                //close final package
                ClosePackage(mFinalPackage);
            }

            //close temporary package
            if (mFirstPackage)
            {
                mFirstPackage = false;
            }
            // The source is closed last, after every part that reads from it has been copied.
            ClosePackage(sourcePackage);
        }
        #endregion
        #region Private Functions
        private void OpenFinalPackage(string sMergedFileName)
        {
            mFinalPackage = OpenPackage(sMergedFileName);
        }
        private Package OpenPackage(string sFileName)
        {
            // OpenOrCreate with ReadWrite creates the final file if it does not exist; source
            // files are opened the same way.
            Package openPackage = Package.Open(sFileName,
                FileMode.OpenOrCreate, FileAccess.ReadWrite);
            return openPackage;
        }
        private void ClosePackage(Package ClosePackage)
        {
            ClosePackage.Close();
        }
        private XDocument LoadXML(PackagePart PackPart)
        {

            using (Stream stm = PackPart.GetStream())
            {
                // The document is fully parsed before the stream is disposed, so the returned
                // XDocument no longer depends on the part.
                return XDocument.Load(stm);
            }
        }
        private void SaveXML(Package SaveToPack, PackagePart PackPart)
        {
            SaveXML(SaveToPack,
                       PackPart,
                       PackPart.Uri);
        }
        private void SaveXML(Package SaveToPack, PackagePart PackPart, Uri SaveAsUri)
        {
            // CreatePart throws if the target package already holds a part at SaveAsUri, so each
            // URI can be written only once per merge.
            PackagePart NewPacPart =
                SaveToPack.CreatePart(SaveAsUri, PackPart.ContentType);

            XDocument doc = LoadXML(PackPart);

            using (Stream stm = NewPacPart.GetStream(FileMode.Create,
                                                     FileAccess.ReadWrite))
            {
                doc.Save(stm, SaveOptions.DisableFormatting);
            }
        }
        private void StreamToStreamCopy(PackagePart SavePackPart,
                                        Package SaveToPack)
        {
            // Copies raw bytes rather than parsing XML, so any content type can be copied under
            // its original URI.
            PackagePart copyPart = SaveToPack.CreatePart(SavePackPart.Uri, SavePackPart.ContentType);
            using (Stream stm = SavePackPart.GetStream())
            {
                using (Stream newStream = copyPart.GetStream(FileMode.Create,
                                                     FileAccess.ReadWrite))
                {
                    stm.CopyTo(newStream);
                }
            }
        }
        private void SaveXMLtoFinal(PackagePart PackPart, Uri NewUri)
        {
            SaveXML(mFinalPackage, PackPart, NewUri);
        }
        private void WriteToXML(PackagePart WritePackPart, XDocument WriteXML)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            XmlWriter writer = XmlWriter.Create(WritePackPart.GetStream(), settings);

            WriteXML.WriteTo(writer);

            writer.Flush();
            writer.Close();
        }
        private IEnumerable<PackagePart> PackPartEnum(PackagePartCollection PackParts, string sStartsWith)
        {
            // Plain prefix match on the part URI string; the query is deferred and re-runs each
            // time it is enumerated.
            return from pageparts in PackParts
                   where pageparts.Uri.ToString().StartsWith(sStartsWith)
                   select pageparts;
        }
        private void ModifyPagesXML(PackagePart PageXML)
        {
            XDocument NewPage = LoadXML(PageXML);
            XNamespace newPageNS;
            IEnumerable<XElement> existingPages;
            if (mFirstPackage)
            {
                // First source: with 3 Page entries, mNextPage and mNextPageRel become 4, and a
                // last Page ID of 5 makes mNextElmID 6. Nothing is written here; this pages.xml
                // reaches the final package through SavePageXMLsToFinal.
                newPageNS = NewPage.Root.GetDefaultNamespace();
                existingPages = NewPage.Descendants(newPageNS + "Page");
                mNextPage = existingPages.Count();
                mNextPage++;
                mNextPageRel = mNextPage;
                string LastPageID = existingPages.Last().
                    Attribute("ID").Value;
                mNextElmID = Convert.ToInt32(LastPageID);
                mNextElmID++;
            }
            else
            {
                XNamespace newPageNsFirstPack = NewPage.Root.GetDefaultNamespace();
                IEnumerable<XElement> newPages = NewPage.Descendants(newPageNsFirstPack + "Page");

                // The base is the final package's pages.xml, which was copied there by the first
                // merge.
                PackagePart BasePackPart = mFinalPackage.GetPart(mPagesUri);
                XDocument BasePage = LoadXML(BasePackPart);

                XNamespace NewPageNS = BasePage.Root.GetDefaultNamespace();
                // The namespace bound to the r prefix is the one that qualifies the id attribute
                // on each Rel element.
                XNamespace NewPageRelNS = BasePage.Root.GetNamespaceOfPrefix("r");
                XElement PagesToAdd = BasePage.Element(NewPageNS + "Pages");

                bool MorePages = true;
                // Each pass looks for the Page whose ID equals mNextElmID. After a match it
                // restarts from the beginning, so pages are taken in ID order, and it stops once a
                // full pass finds no match.
                while (MorePages)
                {
                    foreach (var newElm in newPages)
                    {
                        MorePages = false;
                        if (newElm.Attribute("ID").Value == mNextElmID.ToString())
                        {
                            // With mNextPageRel 4, the Rel id becomes rId4 and a relationship rId4
                            // is added that points at page4.xml relative to pages.xml.
                            newElm.Element(NewPageNS + "Rel").Attribute(NewPageRelNS + "id").SetValue("rId" + mNextPageRel.ToString());
                            // The element already has a parent in NewPage, so LINQ to XML adds a
                            // copy and newPages is left unchanged.
                            PagesToAdd.Add(newElm);

                            Uri NewPageUri = new Uri(
                                String.Format(PAGE_XML_STRING, mNextPageRel),
                                UriKind.Relative);
                            BasePackPart.CreateRelationship(NewPageUri,
                                TargetMode.Internal,
                                PAGE_RELS_TYPE,
                                "rId" + mNextPageRel.ToString());

                            mNextPageRel++;
                            mNextElmID++;
                            MorePages = true;
                            break;
                        }
                    }
                }
                
                // Writes the extended document back into the final package's pages.xml part.
                WriteToXML(BasePackPart, BasePage);
            }
        }
        private void SavePageXMLsToFinal(IEnumerable<PackagePart> tempFilePart,
                                         IEnumerable<PackagePart> PageOnlyPart)
        {
            if (mFirstPackage)
            {
                foreach (PackagePart packPart in tempFilePart)
                {
                    SaveXMLtoFinal(packPart, packPart.Uri);
                }
            }
            else
            {
                // With a later source holding page1 to page3 and pages.xml, the count is 4, so i
                // runs over 2 and 3. When mNextPage is 4, page2.xml and its rels become page4, and
                // page3 becomes page5.
                for (int i = 2; i < PageOnlyPart.Count(); i++)
                {
                    Uri PageUri = null;

                    foreach (PackagePart packPart in tempFilePart)
                    {
                        // A Contains match finds both the page XML and its .rels part, and each is
                        // given the matching renamed URI.
                        if (packPart.Uri.ToString().Contains(String.Format
                            (PAGE_XML_STRING, i)))
                        {
                            if (packPart.Uri.ToString().EndsWith(".rels"))
                            {
                                PageUri = new Uri(String.Format(PAGE_RELS_URI,
                                                    mNextPage),
                                                    UriKind.Relative);
                            }
                            else
                            {
                                PageUri = new Uri(String.Format(PAGE_XML_URI,
                                                    mNextPage),
                                                    UriKind.Relative);
                            }
                            SaveXMLtoFinal(packPart, PageUri);
                        }
                    }
                    mNextPage++;
                }
            }
        }

        private void SaveCommonVVParts(IEnumerable<PackagePart> CommonParts)
        {
            //Copy the "Common" VV parts to final Visio package
            foreach (PackagePart commonPart in CommonParts)
            {
                //Do not save page only parts because these were saved before
                //hand in SavePageXMLsToFinal method call.
                if (!commonPart.Uri.ToString().StartsWith("/visio/pages"))
                {
                    StreamToStreamCopy(commonPart, mFinalPackage);
                }
            }
        }
        #endregion
    }
}
