/* Telvovik main engine: the album index (title, description, thumbnails) and one page per photo (?Page=N).
   It runs in the album page's head, after the album script, so it can still add the theme stylesheet. */
document.write('<link rel="stylesheet" href="' + albumPathTheme + albumThemePathCSS[albumThemeDefault] + '">');

// Save writes each variant image under its format's extension (AlbumVariant.Extension).
function albumImage(page, variant)
{
	var format = albumVariantFormat[variant].toLowerCase().replace(/\(.*$/, "");
	var extension = {jpeg: "jpg", png: "png", gif: "gif", bmp: "bmp", tiff: "tif"}[format];
	var file = albumImageFile[page];
	if (extension) file = file.replace(/\.[^.]*$/, "") + "." + extension;
	return albumPathImage + albumVariantPath[variant] + file;
}

window.onload = function ()
{
	var page = parseInt((/[?&]Page=(\d+)/i.exec(location.search) || [])[1], 10);
	var html;
	if (page >= 1 && page <= albumPageCount)
	{
		html = '<div class="caption">' + albumPageName[page] + '</div>'
			+ '<div class="photo"><img src="' + albumImage(page, albumVariantPage) + '"></div>'
			+ '<div class="navigation">'
			+ (page > 1 ? '<a href="?Page=' + (page - 1) + '">Previous</a> ' : '')
			+ '<a href="' + albumAlbumPage + '">Index</a>'
			+ (page < albumPageCount ? ' <a href="?Page=' + (page + 1) + '">Next</a>' : '')
			+ '</div>';
	}
	else
	{
		html = '<h1 class="title">' + albumTitle + '</h1><div class="description">' + albumDescription + '</div><div class="thumbs">';
		for (var i = 1; i <= albumPageCount; i++)
			html += '<a href="?Page=' + i + '"><img src="' + albumImage(i, albumVariantSmall) + '"></a> ';
		html += '</div>';
	}
	document.body.innerHTML = html;
};
