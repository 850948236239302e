/*
 * A typed list of FileDocumentAttribute items, built on CollectionBase, whose inner List stores,
 * indexes and removes them.
 */
using System.Collections.Generic;
using System.Collections;

namespace ALRARO.Workflow
{
    /// <summary>
    /// 附件集合
    /// </summary>
    public class FileDocumentAttributes : System.Collections.CollectionBase
    {
        public FileDocumentAttributes()
        {
        }
        public FileDocumentAttribute this[int index]
        {
            get
            {
                // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
                return (FileDocumentAttribute)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        public void Add(FileDocumentAttribute f)
        {
            List.Add(f);
        }
        public void Remove(FileDocumentAttribute f)
        {
            // Removes the first matching entry; CollectionBase throws ArgumentException when f is
            // absent.
            List.Remove(f);
        }
    }
}
