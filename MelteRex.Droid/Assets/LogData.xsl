<?xml version="1.0" encoding="utf-8"?>
<!-- The work log as HTML: one row per entry of <log>, with its time (T), its kind (the element name) and its values. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/log">
    <html>
      <head>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
        <title>Log</title>
      </head>
      <body>
        <table border="1">
          <tr><th>T</th><th>Item</th><th>Data</th></tr>
          <xsl:for-each select="*">
            <tr>
              <td><xsl:value-of select="@T" /></td>
              <td><xsl:value-of select="local-name()" /></td>
              <td><xsl:apply-templates select="." mode="data" /></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
  <xsl:template match="*" mode="data">
    <xsl:for-each select="@*[local-name() != 'T' and local-name() != 'TUO']">
      <xsl:value-of select="local-name()" />=<xsl:value-of select="." /><xsl:text> </xsl:text>
    </xsl:for-each>
    <xsl:value-of select="normalize-space(text())" />
    <xsl:for-each select="*">
      <div><xsl:value-of select="local-name()" />: <xsl:apply-templates select="." mode="data" /></div>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
