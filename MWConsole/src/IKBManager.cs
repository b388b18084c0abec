using System;

namespace  Telvizo.DalteTro.Console
{
	/// <summary>
	/// use this interface to start create your plugin class.
	/// the IKBView interface is required to use this in MWConsole
	/// </summary>
	public interface IKBManager
	{
		/// <summary>
		/// get all articles from the data base or device
		/// </summary>
		/// <returns></returns>
		CKBArticleCollection getAllArticles();

		/// <summary>
		/// search for articles in the data base or device
		/// </summary>
		/// <param name="o"></param>
		/// <param name="isDevice"></param>
		/// <returns></returns>
		CKBArticleCollection search(object o, bool isDevice);

		/// <summary>
		/// refresh the KB
		/// </summary>
		/// <returns></returns>
		CKBArticleCollection refresh();

		/// <summary>
		/// add an article to the data base or device
		/// </summary>
		/// <param name="article"></param>
		/// <param name="isDevice"></param>
		void create(CKBArticle article, bool isDevice);

		/// <summary>
		/// modify an article in the data base or device
		/// </summary>
		/// <param name="article"></param>
		void update(CKBArticle article);

		/// <summary>
		/// delete an article in the data base or device
		/// </summary>
		/// <param name="id"></param>
		void delete(int id);
	}
}
